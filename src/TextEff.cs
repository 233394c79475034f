/*
 * Floating combat text. Each Init method writes a damage, crit or coin amount into textHit and
 * moves the object to the given position, and Des gives the object back to the PoolPlayer pool.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextEff : MonoBehaviour
{
    public Animator animator;
    public Text textHit;
    
    public void InitNormalHphit(float value,Vector3 Pos)
    {
        // A negative value shows as a block. Amounts under 1 are raised to 1 and the rest are cut
        // to whole numbers, so 0.3 shows 1 and 12.9 shows 12.
        if(value<0)
        {
            textHit.text="Block!";

        }else
        {
            if(value<1)
            {
                value=1;
            }
            textHit.text=string.Empty+(int)value;
        }
        transform.position=Pos;
    }
    public void InitNormalCoins(float value,Vector3 Pos)
    {
        // A negative amount still shows a fixed "+1!" rather than a block.
        if(value<0)
        {
            textHit.text="+1!";

        }else
        {
            if(value<1)
            {
                value=1;
            }
            textHit.text="+"+(int)value;
        }
        transform.position=Pos;
    }
   public void InitNormalHphitCrit(float value,Vector3 Pos)
   {
        if(value<0)
        {
            textHit.text="Block!";

        }else
        {
            if(value<1)
            {
                value=1;
            }
            // Crits use the same rounding as normal hits, with "!" added after the number.
            textHit.text=(int)value+"!";
        }
        transform.position=Pos;
   }
   public void Des()
     {
         PoolPlayer.Instance.DesObj(transform);
     }
}
