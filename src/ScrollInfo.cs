using UnityEngine;

/// <summary>
/// Auto-scrolls the info panel upward, wrapping after scrollHeight. EndScroll stops it;
/// BeginScorllWithDelay starts it again once the delay has passed.
/// </summary>
public class ScrollInfo : MonoBehaviour
{
    public float scrollSpeed = 20f;
    public float scrollHeight = 200f;
    public bool scrolling = true;
    float beginLeftTime;

    void Update()
    {
        if (!scrolling && beginLeftTime > 0)
        {
            beginLeftTime -= Time.deltaTime;
            scrolling = beginLeftTime <= 0;
        }
        if (scrolling)
        {
            Vector3 position = transform.localPosition;
            transform.localPosition = new Vector3(position.x, (position.y + scrollSpeed * Time.deltaTime) % scrollHeight, position.z);
        }
    }

    public void EndScroll()
    {
        scrolling = false;
        beginLeftTime = 0;
    }

    public void BeginScorllWithDelay(float delay)
    {
        beginLeftTime = delay;
    }
}
