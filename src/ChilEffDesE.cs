/*
 * Animates a piece of debris. The root slides in a random direction under growing drag, while the
 * child falls from a starting height, bounces and spins down. A slow landing plays a fade
 * animation, and that animation's end calls EndFade to hide the piece and notify the parent. Init
 * picks the sprite from the element passed in.
 */
using UnityEngine;

public class ChilEffDesE : MonoBehaviour
{
    public float speedMove;
    public float speedFall;
    public float velocity;
    public float drag;
    private float curSpeed;
    private float vRotate;
    private float curDrag;
    public Transform Chil, shadow;
    private Vector3 direction;
    private bool isfall;
    public Animator anim;
    public bool isWeapon;

    public SpriteRenderer spriteRenderer;
    public Sprite[] sprites;

    public void Init(Transform c, int element)
    {
        transform.localPosition = Vector3.zero;
        // The start height is c's local y plus its parent's local y plus 0.5, so c must have a
        // parent.
        Chil.localPosition = new Vector2(0,c.localPosition.y+c.parent.localPosition.y + 0.5f);
        curSpeed = speedMove;
        // A positive speedFall moves the child down. A random start between -1 and 2 makes some
        // pieces rise briefly first.
        speedFall = Random.Range(-1f, 2f);
        isfall = true;

        curDrag = drag;
        direction = new Vector3(Random.Range(-0.5f, 0.5f), Random.Range(-0.3f, 0.3f), 0);
        anim.Play("chileffdesidle", 0, 0);
        vRotate = Random.Range(-20, 20);

        gameObject.SetActive(true);

        if (sprites.Length == 0)
        {
            return;
        }
        switch (element)
        {
            case (int)ElementCharacter.Earth:
                spriteRenderer.sprite = sprites[3];               
                break;

            case (int)ElementCharacter.Water:
                spriteRenderer.sprite = sprites[1];
                break;
            case (int)ElementCharacter.Fire:
                spriteRenderer.sprite = sprites[2];
                break;
            default:
                spriteRenderer.sprite = sprites[0];
                break;
        }
    }
    void Update()
    {
        if (curSpeed > 0)
        {

            transform.position += direction *curSpeed * Time.deltaTime;

            curSpeed -= curDrag * Time.deltaTime;
            // Drag grows by 1 per second, so sliding stops sooner. Speed is clamped at 0, and y is
            // kept within -2.2..0.8.
            curDrag += 1 * Time.deltaTime;
            if (curSpeed <= 0)
            {
                curSpeed = 0;
            }
            transform.position = new Vector3(transform.position.x, Mathf.Clamp(transform.position.y,-2.2f,0.8f), 0);
        }
        if (isfall)
        {
            Chil.localPosition -= new Vector3(0, speedFall * Time.deltaTime, 0);
            speedFall += velocity * Time.deltaTime;

            if (Chil.transform.localPosition.y <= 0)
            {
                // A landing with downward speed under 1 settles. A faster landing reverses at half
                // speed: e.g. 3 becomes -1.5, and the piece comes down again.
                if (speedFall < 1 && speedFall > 0)
                {
                    Chil.transform.localPosition = Vector2.zero;
                    speedFall = 0;
                    anim.Play("chileffdesFade", 0, 0);
                    isfall = false;

                    vRotate = 0;
                }
                else if (speedFall > 0)
                    speedFall = -0.5f * speedFall;
                
            }
        }
        if (isWeapon != true)
            if (vRotate != 0)
            {
                vRotate = Mathf.Lerp(vRotate, 0, 0.05f);
                Chil.transform.eulerAngles += new Vector3(0, 0, vRotate);
                if(Mathf.Abs(vRotate) < 0.1f)
                {
                    vRotate = 0;
                }
        
        }

       
        // z follows the root's y so that lower pieces draw in front, and the shadow sits 0.001
        // behind.
        Chil.position = new Vector3(Chil.position.x, Chil.position.y, transform.position.y);
        shadow.transform.position = new Vector3(shadow.position.x, shadow.position.y, transform.position.y + 0.001f);
    }
    public void EndFade()
    {
        gameObject.SetActive(false);
        transform.parent.gameObject.SendMessage("EndFade");      
    }
}
