/*
 * Eases the camera's orthographic size toward a target and applies a random shake offset every
 * frame. Shake starts a coroutine that writes random offsets into shakePos, which Update copies
 * onto cam. PushsizeCame and HighLight lower nextSize. Once the size is within 0.003 of nextSize
 * and no highlight is running, Update sets nextSize back to 3.6, so each zoom-in springs back.
 * HighLight also slows time until CancelHighLight restores it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraControl : MonoBehaviour
{
    public Transform target;
    public float[] clampx;
    public Transform cam;
    public float shakeRate;
    public Camera camera;
    public Animator anim;
    float OriSize = 3.6f;
    float nextSize = 3.6f;

    Vector3 shakePos;
    bool isHighLight;
    float timeHigh;

    private void Start()
    {
        target = GameManager.Instance.player.transform;
    }

    public void Shake(int index, float time)
    {
        switch (index)
        {
            case 0:
                StartCoroutine(Shake(new Vector2(-0.16f, -0.16f), new Vector2(0.16f, 0.16f), time));
                break;
            case 1:
                StartCoroutine(Shake(new Vector2(-0.2f, -0.2f), new Vector2(0.2f, 0.2f), time));
                break;
        }
    }

    IEnumerator Shake(Vector2 min, Vector2 max, float time)
    {
        // For example, a time of 0.5 with shakeRate 0.05 gives 10 offsets; a time below shakeRate
        // gives none, and the offset is zeroed at once.
        int count = (int)(time / shakeRate);
        for (int i = 0; i < count; i++)
        {
            shakePos = new Vector2(Random.Range(min.x, max.x), Random.Range(min.y, max.y));
            yield return new WaitForSeconds(shakeRate);
        }
        shakePos = Vector2.zero;
    }

    private void Update()
    {
        if (nextSize != OriSize || camera.orthographicSize != nextSize)
        {
            // The factor is multiplied by Time.timeScale, so under the 0.3 highlight scale a 0.4
            // step becomes 0.12; a nextSize pinned at the 3.3 floor eases twice as fast.
            if (nextSize == OriSize)
            {
                camera.orthographicSize = Mathf.Lerp(camera.orthographicSize, nextSize, 0.4f * Time.timeScale);
            }
            else if (nextSize != 3.3f)
            {
                camera.orthographicSize = Mathf.Lerp(camera.orthographicSize, nextSize, 0.4f * Time.timeScale);
            }
            else
            {
                camera.orthographicSize = Mathf.Lerp(camera.orthographicSize, nextSize, 0.8f * Time.timeScale);
            }
            if (Mathf.Abs(camera.orthographicSize - nextSize) <= 0.003f && !isHighLight)
            {
                nextSize = OriSize;
            }
        }
        if (cam.localPosition != shakePos)
        {
            // Vector3.Lerp clamps t to 1, so a factor of 3 puts cam straight onto shakePos.
            cam.localPosition = Vector3.Lerp(cam.localPosition, shakePos, 3f);
        }
    }

    public void PushsizeCame()
    {
        // From 3.6 one call gives 3.52; four calls give 3.28, which is clamped to 3.3.
        nextSize -= 0.08f;
        nextSize = Mathf.Clamp(nextSize, 3.3f, 3.6f);
    }

    public bool HighLight()
    {
        // Refuses, returning false, until five seconds after the last accepted highlight.
        if(timeHigh <= Time.time)
        {
            nextSize = 3.2f;
            GameManager.Instance.curTimeScale = 0.2f;
            Time.timeScale = 0.3f;
            anim.Play("show", 0, 0f);
            CancelInvoke("CancelHighLight");
            // Invoke runs on scaled time, so 0.15 s at timeScale 0.3 is about 0.5 s of real time;
            // CancelInvoke first drops any restore already pending.
            Invoke("CancelHighLight", 0.15f);
            isHighLight = true;
            timeHigh = Time.time + 5;
            return true;
        }
        return false;
    }

    private void CancelHighLight()
    {
        Time.timeScale = 1f;
        nextSize = 3.6f;
        GameManager.Instance.curTimeScale = 1f;
        anim.Play("fade", 0, 0f);
        isHighLight = false;
    }
}
