/*
 * Makes the loading image and both texts fully transparent and fills the texts with translated
 * loading words and a tip.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingLayer : MonoBehaviour
{
    public Image loadingImage;
    public Text loadingText;
    public Text tipText;

    public void onAwakeFunc(Player player)
    {
        loadingImage.color = new Color(1f, 1f, 1f, 0f);
        loadingText.color = new Color(0f, 0f, 0f, 0f);
        tipText.color = new Color(0f, 0f, 0f, 0f);

        loadingText.text = player.translator.systemWords[17];
        tipText.text = player.translator.GetLoadingTip(true);
    }
}
