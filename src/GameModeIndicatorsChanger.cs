/*
 * Keeps the hard-mode switch and on/off indicators in step with GameManager's game mode, both on
 * each mode-switch event and each time the object is enabled.
 */
using UnityEngine;

public class GameModeIndicatorsChanger : MonoBehaviour
{
  public ButtonSwitchController gameModeButtonSwitchAnim;
  public GameObject gameModeStateOn;
  public GameObject gameModeStateOff;

  private bool init;


  void Awake()
  {
    GameManager.Instance.SwitchModeEvent += ChangeGameModeIndicators;
    init = true;
  }

  void OnEnable()
  {
    if (init) {
      ChangeGameModeIndicators(GameManager.Instance.gameMode);
    }
  }

  private void ChangeGameModeIndicators(GameModeType gameMode)
  {
    // Any mode other than NormalMode counts as hard, and each of the three targets is optional.
    bool isHardMode = gameMode != GameModeType.NormalMode;
    
    if (gameModeButtonSwitchAnim != null) {
      gameModeButtonSwitchAnim.Switch(isHardMode, false);
    }

    if (gameModeStateOn != null) {
      gameModeStateOn.SetActive(isHardMode);
    }

    if (gameModeStateOff != null) {
      gameModeStateOff.SetActive(!isHardMode);
    }
  }
  
}
