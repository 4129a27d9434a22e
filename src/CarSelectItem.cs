using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// One craft in the garage. Show slides it in from the moveDirection side to x 0; Hide slides it out the
/// other way, so with moveDirection 1 the old craft leaves left while the new one comes from the right.
/// </summary>
public class CarSelectItem : MonoBehaviour
{
    public BoatPainter boatPainter;
    public float speed;
    public float handling;

    public float XLocalPosition
    {
        get { return transform.localPosition.x; }
        set { transform.localPosition = new Vector3(value, transform.localPosition.y, transform.localPosition.z); }
    }

    public float YLocalPosition
    {
        get { return transform.localPosition.y; }
        set { transform.localPosition = new Vector3(transform.localPosition.x, value, transform.localPosition.z); }
    }

    public void Init()
    {
        boatPainter.LoadBoatData();
    }

    public void Show(int preIndex, int index, int moveDirection, float duration, float offset)
    {
        gameObject.SetActive(true);
        DOTween.Kill(transform, false);
        XLocalPosition = moveDirection * offset;
        transform.DOLocalMoveX(0, duration);
    }

    public void Hide(int moveDirection, float duration, float offset)
    {
        DOTween.Kill(transform, false);
        transform.DOLocalMoveX(-moveDirection * offset, duration);
    }

    public void FreshData(ref Image speedSlot, float speedMax, ref Image handlingSlot, float handlingMax)
    {
        speedSlot.fillAmount = speed / speedMax;
        handlingSlot.fillAmount = handling / handlingMax;
    }
}
