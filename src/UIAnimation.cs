/*
 * Slides a RectTransform between two local positions in a coroutine on this shared instance,
 * waiting first and then lerping once a frame.
 */
using System.Collections;
using UnityEngine;

public class UIAnimation : MonoBehaviour
{
    public static UIAnimation Instance;

    void Awake()
    {
        Instance = this;
    }

    // Moves rect from one local position to another over time seconds, after delay seconds.
    public void TransfromPosition(RectTransform rect, Vector3 from, Vector3 to, float time, float delay)
    {
        StartCoroutine(Move(rect, from, to, time, delay));
    }

    IEnumerator Move(RectTransform rect, Vector3 from, Vector3 to, float time, float delay)
    {
        yield return new WaitForSeconds(delay);
        for (float t = 0; t < time; t += Time.deltaTime)
        {
            // For example, time 0.5 at t 0.25 sets the halfway point.
            rect.localPosition = Vector3.Lerp(from, to, t / time);
            yield return null;
        }
        // Sets the exact end, which the loop stops short of; a time of zero or less skips the loop
        // and lands here at once.
        rect.localPosition = to;
    }
}
