/*
 * Skill button that passes its settings asset to the InputManager singleton when pressed, ignoring
 * presses while the button is non-interactable. Awake exposes the serialized asset and Start wires
 * the manager and button wrapper, so WasPressed needs Start to have run.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class UIButtonSkill : MonoBehaviour, IUIButtonSkill
{
    [SerializeField]
    private UIButtonSkillSettingsSO _settings;

    public IUIButtonSkillSettingsSO Settings { get; set; }

    public IInputManager inputManager { get; set; }

    public UnityEngineWrapper.IUnityButton ThisButton { get; set; }

    private void Awake()
    {
        Settings = _settings;
    }

    public void Start()
    {
        inputManager = Sakura.Singleton<InputManager>.Instance;
        ThisButton = new UnityEngineWrapper.UnityButton(GetComponent<Button>());
    }

    public void WasPressed()
    {
        if (!ThisButton.interactable)
        {
            return;
        }

        inputManager.UIButtonWasPressed(Settings);
    }
}
