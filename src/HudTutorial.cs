/*
 * Holds the tutorial overlay: a middle line, a dodge element, and a left and a right side that
 * each carry two text fields. Awake wraps each inspector reference in the wrapper types so other
 * code drives them through IHudTutorial, and Cleanup deactivates the four game objects.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngineWrapper;

public class HudTutorial : MonoBehaviour, IHudTutorial
{
    public IUnityGameObject MidLine
    {
        get;
        private set;
    }

    public IUnityGameObject LeftSide
    {
        get;
        private set;
    }

    public IUnityText LeftTextEn
    {
        get;
        private set;
    }

    public IUnityText LeftTextEs
    {
        get;
        private set;
    }

    public IUnityGameObject Dodge
    {
        get;
        private set;
    }

    public IUnityGameObject RightSide
    {
        get;
        private set;
    }

    public IUnityText RightTextEn
    {
        get;
        private set;
    }

    public IUnityText RightTextEs
    {
        get;
        private set;
    }

    public GameObject midLine;
    public GameObject leftSide;
    public Text leftTextEn;
    public Text leftTextEs;
    public GameObject dodge;
    public GameObject rightSide;
    public Text rightTextEn;
    public Text rightTextEs;

    /// <summary>
    /// The inspector fields must be assigned before this runs, because each wrapper is built from
    /// them once.
    /// </summary>
    private void Awake()
    {
        MidLine = new UnityGameObject(midLine);
        LeftSide = new UnityGameObject(leftSide);
        LeftTextEn = new UnityText(leftTextEn);
        LeftTextEs = new UnityText(leftTextEs);
        Dodge = new UnityGameObject(dodge);
        RightSide = new UnityGameObject(rightSide);
        RightTextEn = new UnityText(rightTextEn);
        RightTextEs = new UnityText(rightTextEs);
    }

    /// <summary>
    /// Only the game objects are deactivated; the text wrappers are not touched directly.
    /// </summary>
    public void Cleanup()
    {
        MidLine.SetActive(false);
        LeftSide.SetActive(false);
        Dodge.SetActive(false);
        RightSide.SetActive(false);
    }
}
