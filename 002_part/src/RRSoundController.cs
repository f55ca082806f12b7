/*
 * Keeps a static Instance set by the first object to wake, plus sound-effect keys grouped for
 * accomplishments, unlocks, board selection and finishing the selection.
 */
using UnityEngine;

public class RRSoundController : MonoBehaviour {
    #region Variables

    public static RRSoundController Instance = null;

    private static string[] ACCOMP_SFX = {
        "general_goodjob",
        "general_thatswhatiamtalkingabout",
        "general_youcandothis"
    };

    private static string UNLOCK_SFX = "unlock_congratsyouhaveunlockedanewitem";

    private static string[] BOARD_SELECT_SFX = {
        "selection_ohyeahgottalovethestyle",
        "selection_rockinandrollin",
        "selection_thatsaniceone"
    };

    private static string SELECT_DONE_SFX = "skateshop_pressingplay_enoughtalkingshowmewhatyougot";

    #endregion

    #region Methods

    void Awake() {
        // A later copy leaves Instance pointing at the first one, and the copy itself stays alive.
        if (Instance == null) Instance = this;
    }


    public void PlayBGMusic() {
        
    }

    #endregion
}
