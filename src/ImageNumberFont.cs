using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a number with one digit sprite per character; digit images beyond the text are hidden.
/// </summary>
public class ImageNumberFont : MonoBehaviour
{
    public Sprite[] digitSprites;
    public Image[] digitImages;

    public void SetText(string text)
    {
        for (int i = 0; i < digitImages.Length; i++)
        {
            digitImages[i].gameObject.SetActive(i < text.Length);
            if (i < text.Length)
            {
                digitImages[i].sprite = digitSprites[text[i] - '0'];
            }
        }
    }
}
