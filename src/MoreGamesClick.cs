/*
 * Shows the more-games entry at index Num on a mesh. Enabling applies the entry's image as the
 * texture, and a mouse press opens its packageName as a URL.
 */
using UnityEngine;

public class MoreGamesClick : MonoBehaviour
{
    public int Num;
    void OnEnable()
    {
        gameObject.GetComponent<MeshRenderer>().material.mainTexture = AdsManager.Instance.moreGames[Num].moreGamesImage;
    }
    // Use this for initialization
    void Start()
    {

    }
    void OnMouseDown()
    {
        OpenGame(AdsManager.Instance.moreGames[Num].packageName);
    }

    public void OpenGame(string packageName)
    {
        Application.OpenURL("" + packageName);
    }
}
