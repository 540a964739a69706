using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The spa steps of the makeover screen: the layers that the tools change and the panels that
/// follow each finished step.
/// </summary>
public class SoapSpaScript : MonoBehaviour
{
    public static SoapSpaScript instance;

    public GameObject[] splashsColider;

    public Sprite[] splashs;

    public GameObject nextBtn, haircutes, dyeHairChange, hairchanage, cream, Sadlip, defultlip;

    public Sprite cleanHair, happyLip;

    public GameObject wetHair, nextItems, waterShower;

    void Awake()
    {
        instance = this;
    }

    public void afterpainbrushColide()
    {
        hairchanage.SetActive(false);
        dyeHairChange.SetActive(true);
        Color dyeColor = dyeHairChange.GetComponent<Image>().color;
        dyeColor.a = 1;
        dyeHairChange.GetComponent<Image>().color = dyeColor;
    }

    public void WetHairShowCallBack()
    {
        wetHair.SetActive(true);
    }

    public void OnNextitemsClick()
    {
        nextBtn.SetActive(false);
        nextItems.GetComponent<TransitionMove>().playForward();
    }

    public void ShowerShow()
    {
        waterShower.GetComponent<TransitionMove>().playForward();
    }
}
