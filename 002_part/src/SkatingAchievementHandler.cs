/*
 * Tracks per-level Career achievements from trigger hits on its own object: hidden pickups, a
 * secret area and special-trick areas. Start reads the current profile and the SkatingEngine,
 * loads which achievements this level already has and the picked-item count, and enables
 * proxy-collision bails after five seconds. OnTriggerEnter saves progress to the profile, queues
 * messages on the engine's score script and unlocks gear through UnlockItems. HasValidSpecialArea
 * lets other code check whether the required number of trick areas was entered within the valid
 * window.
 */
using UnityEngine;

public class SkatingAchievementHandler : MonoBehaviour {
    #region Variables

    /// <summary>
    /// Set by the first instance to wake; later duplicates destroy their whole game object in
    /// Awake.
    /// </summary>
    public static SkatingAchievementHandler INSTANCE = null;

    /// <summary>
    /// Picked items so far, seeded from the profile; the pick that brings it to 4 completes the
    /// pickup achievement.
    /// </summary>
    private int itemCount = 0;
    /// <summary>
    /// Trick areas entered in the current window; InvalidedTrickArea resets it to 0.
    /// </summary>
    private int trickAreaCount = 0;

    /// <summary>
    /// These flags block each achievement branch in OnTriggerEnter once this level already holds
    /// that achievement.
    /// </summary>
    private bool hasDoneTrcikAchiev = false;
    private bool hasDoneScretAchiev = false;
    private bool hasDonePickpAchiev = false;
    /// <summary>
    /// Stays false for the first five seconds, so PROXY_COLLISION triggers cannot cause a bail
    /// right after the level starts.
    /// </summary>
    private bool isReadyToCollide = false;

    private SkatingEngine engine;
    private PlayerProfile profile;

    #endregion

    #region Methods

    void Awake() {
        if (INSTANCE == null) INSTANCE = this;
        else Destroy(this.gameObject);
    }

    void Start() {
        // Every branch of OnTriggerEnter except the special-trick one uses the profile or the
        // engine, so both are looked up here.
        profile = PlayerProfileManager.GetInstance().GetCurrentProfile();
        engine = (SkatingEngine)FindObjectOfType(typeof(SkatingEngine));

        // Init.
        hasDonePickpAchiev = profile.HasAchievedByLevel(UnlockKey.Achievement_All_Item,  profile.LevelIndex);
        hasDoneScretAchiev = profile.HasAchievedByLevel(UnlockKey.Achievement_Secret_Area, profile.LevelIndex);
        hasDoneTrcikAchiev = profile.HasAchievedByLevel(UnlockKey.Achievement_Sp_Trick, profile.LevelIndex);
        // Seeds the count from the profile, so picks that are already saved count toward the
        // fourth.
        itemCount = profile.TotalPickedItem();

        // Wait before reacting to collisions.
        Invoke("ReadToCollide", 5f);
    }

    // Trigger object in level.
    void OnTriggerEnter(Collider other) {
        // Only the first matching branch runs. The first three need Career mode and an achievement
        // not yet held; the last needs the five-second delay to have passed.
        if (CONST.GAME_MODE == GameMode.Career &&
            other.gameObject.tag == AchievementTag.PickupItem.ToString() && !hasDonePickpAchiev) {
            // Init and save player info
            profile.PickedItem(other.gameObject.name);
            // Passes the count before it is incremented, so with nothing saved the first pick
            // reports 0.
            SkatingGUIHandler.INSTANCE.pickup_item(itemCount);
            itemCount++;

            // Notification
            engine.score_script.add_to_msgQ(new MSGPack("FoundItem", UIMSGPriority.P8, string.Empty));

            // Sound fx
            UISoundController.GetInstance().PlaySoundById(UISound.ITEM_PICKED);

            // Achievement
            if (itemCount == 4) {
                // Example: with three items already saved, this pick raises itemCount from 3 to 4
                // and completes the achievement.
                RRDebug.Log("Pick up achievemnt done!");
                hasDonePickpAchiev = true;
                int achievement = profile.UnlockAchievement(UnlockKey.Achievement_All_Item);
                engine.score_script.add_to_msgQ(new MSGPack("foundAllHidden", UIMSGPriority.P6, string.Empty));
                // A return of 4 from UnlockAchievement also unlocks the next level index; the
                // secret-area branch repeats this check.
                if (achievement == 4) {
                    engine.score_script.add_to_msgQ(new MSGPack("LocationUnlocked", UIMSGPriority.P5, string.Empty));
                    profile.UnlockLevel(profile.LevelIndex + 1, false);
                }
            }

            // UnlockItems
            UnlockItems(other.gameObject.name);
            // Destroying the pickup keeps it from triggering again in this run.
            Destroy(other.gameObject);
        } else if (CONST.GAME_MODE == GameMode.Career &&  other.gameObject.tag == AchievementTag.SecretArea.ToString() && !hasDoneScretAchiev) {
            RRDebug.Log("Secret Area done!");
            hasDoneScretAchiev = true;
            int achievment = profile.UnlockAchievement(UnlockKey.Achievement_Secret_Area);
            engine.score_script.add_to_msgQ(new MSGPack("secretArea", UIMSGPriority.P8, string.Empty));
            engine.score_script.add_to_msgQ(new MSGPack("Achievement", UIMSGPriority.P7, string.Empty)); 
            if (achievment == 4) {
                engine.score_script.add_to_msgQ(new MSGPack("LocationUnlocked", UIMSGPriority.P6, string.Empty));
                profile.UnlockLevel(profile.LevelIndex + 1, false);
            }
        } else if (CONST.GAME_MODE == GameMode.Career && other.gameObject.tag == AchievementTag.SpecialTrick.ToString() && !hasDoneTrcikAchiev) {
            // Each trick area entered cancels and reschedules the pending reset, so entries within
            // SPECIAL_AREA_VAILD_TIME of each other add up.
            trickAreaCount++;
            CancelInvoke("InvalidedTrickArea");
            Invoke("InvalidedTrickArea", CONST.SPECIAL_AREA_VAILD_TIME);
            RRDebug.Log("Special Trick Area: " + other.name);
        } else if(isReadyToCollide && other.gameObject.name.IndexOf("PROXY_COLLISION") > -1) {
            // Reached in any game mode, for any object whose name contains PROXY_COLLISION.
            engine.player_collision_bail();
        }
    }

    // Unlock rewards.
    private void UnlockItems(string pickupName) {
        // Maps the pickup name to a slot from 0 to 3 and the level index to a gear set; each slot
        // queues a message and unlocks one wheel, truck or board.
        int i = 0;
        int index = profile.LevelIndex;

        // Any name without pickup_0001, 0002 or 0003 falls to slot 3; for example, pickup_0004
        // gives i = 3.
        if (pickupName.IndexOf("pickup_0001") > -1) {
            i = 0;
        } else if (pickupName.IndexOf("pickup_0002") > -1) {
            i = 1;
        } else if (pickupName.IndexOf("pickup_0003") > -1) {
            i = 2;
        } else {
            i = 3;
        }

        // Level indices 0 to 4 each have their own set, and any other index uses the last set.
        if (index == 0) {
            if (i == 0) {
                engine.score_script.add_to_msgQ(new MSGPack("WheelsUnlocked", UIMSGPriority.P7, string.Empty));
                profile.UnlockWheel(UnlockKey.Wheels4);
            } else if (i == 1) {
                engine.score_script.add_to_msgQ(new MSGPack("truckUnlock", UIMSGPriority.P7, string.Empty));
                profile.UnlockTruck(UnlockKey.Trucks2);
            } else if (i == 2) {
                engine.score_script.add_to_msgQ(new MSGPack("BoardUnlocked", UIMSGPriority.P7, string.Empty));
                profile.UnlockBoard(UnlockKey.Board3);
            } else {
                engine.score_script.add_to_msgQ(new MSGPack("BoardUnlocked", UIMSGPriority.P7, string.Empty));
                profile.UnlockBoard(UnlockKey.Board4);
            }
        } else if (index == 1) {
            if (i == 0) {
                engine.score_script.add_to_msgQ(new MSGPack("WheelsUnlocked", UIMSGPriority.P7, string.Empty));
                profile.UnlockWheel(UnlockKey.Wheels5);
            } else if (i == 1) {
                engine.score_script.add_to_msgQ(new MSGPack("truckUnlock", UIMSGPriority.P7, string.Empty));
                profile.UnlockTruck(UnlockKey.Trucks3);
            } else if (i == 2) {
                engine.score_script.add_to_msgQ(new MSGPack("BoardUnlocked", UIMSGPriority.P7, string.Empty));
                profile.UnlockBoard(UnlockKey.Board5);
            } else {
                engine.score_script.add_to_msgQ(new MSGPack("BoardUnlocked", UIMSGPriority.P7, string.Empty));
                profile.UnlockBoard(UnlockKey.Board6);
            }
        } else if (index == 2) {
            if (i == 0) {
                engine.score_script.add_to_msgQ(new MSGPack("WheelsUnlocked", UIMSGPriority.P7, string.Empty));
                profile.UnlockWheel(UnlockKey.Wheels6);
            } else if (i == 1) {
                engine.score_script.add_to_msgQ(new MSGPack("truckUnlock", UIMSGPriority.P7, string.Empty));
                profile.UnlockTruck(UnlockKey.Trucks4);
            } else if (i == 2) {
                engine.score_script.add_to_msgQ(new MSGPack("BoardUnlocked", UIMSGPriority.P7, string.Empty));
                profile.UnlockBoard(UnlockKey.Board7);
            } else {
                engine.score_script.add_to_msgQ(new MSGPack("BoardUnlocked", UIMSGPriority.P7, string.Empty));
                profile.UnlockBoard(UnlockKey.Board8);
            }
        } else if (index == 3) {
            if (i == 0) {
                engine.score_script.add_to_msgQ(new MSGPack("WheelsUnlocked", UIMSGPriority.P7, string.Empty));
                profile.UnlockWheel(UnlockKey.Wheels7);
            } else if (i == 1) {
                engine.score_script.add_to_msgQ(new MSGPack("truckUnlock", UIMSGPriority.P7, string.Empty));
                profile.UnlockTruck(UnlockKey.Trucks5);
            } else if (i == 2) {
                engine.score_script.add_to_msgQ(new MSGPack("BoardUnlocked", UIMSGPriority.P7, string.Empty));
                profile.UnlockBoard(UnlockKey.Board9);
            } else {
                engine.score_script.add_to_msgQ(new MSGPack("BoardUnlocked", UIMSGPriority.P7, string.Empty));
                profile.UnlockBoard(UnlockKey.Board10);
            }
        } else if (index == 4) {
            if (i == 0) {
                engine.score_script.add_to_msgQ(new MSGPack("WheelsUnlocked", UIMSGPriority.P7, string.Empty));
                profile.UnlockWheel(UnlockKey.Wheels8);
            } else if (i == 1) {
                engine.score_script.add_to_msgQ(new MSGPack("WheelsUnlocked", UIMSGPriority.P7, string.Empty));
                profile.UnlockTruck(UnlockKey.Wheels9);
            } else if (i == 2) {
                engine.score_script.add_to_msgQ(new MSGPack("BoardUnlocked", UIMSGPriority.P7, string.Empty));
                profile.UnlockBoard(UnlockKey.Board11);
            } else {
                engine.score_script.add_to_msgQ(new MSGPack("BoardUnlocked", UIMSGPriority.P7, string.Empty));
                profile.UnlockBoard(UnlockKey.Board12);
            }
        } else {
            if (i == 0) {
                engine.score_script.add_to_msgQ(new MSGPack("WheelsUnlocked", UIMSGPriority.P7, string.Empty));
                profile.UnlockWheel(UnlockKey.Wheels10);
            } else if (i == 1) {
                engine.score_script.add_to_msgQ(new MSGPack("WheelsUnlocked", UIMSGPriority.P7, string.Empty));
                profile.UnlockTruck(UnlockKey.Wheels11);
            } else if (i == 2) {
                engine.score_script.add_to_msgQ(new MSGPack("WheelsUnlocked", UIMSGPriority.P7, string.Empty));
                profile.UnlockBoard(UnlockKey.Wheels12);
            } else {
                engine.score_script.add_to_msgQ(new MSGPack("BoardUnlocked", UIMSGPriority.P7, string.Empty));
                profile.UnlockBoard(UnlockKey.Board13);
            }
        }
        // The unlock voice line plays once per call, whichever slot was unlocked.
        SkatingVoiceOverHandler.Instance.PlayUnlockSFX();
    }

    private void ReadToCollide() {
        isReadyToCollide = true;
    }

    /// <summary>
    /// Runs by Invoke once the valid time passes with no new trick area, so a sequence must start
    /// again from zero.
    /// </summary>
    private void InvalidedTrickArea() {
        trickAreaCount = 0;
        RRDebug.Log("InvalidedTrickArea");
    }

    public bool HasValidSpecialArea() {
        // Needs the exact count. In DoubleArea mode, a count of 1 or 3 returns false.
        if (CONST.TRICK_TYPE == SpecialTrickType.SingleArea && trickAreaCount == 1) {
            return true;
        } else if (CONST.TRICK_TYPE == SpecialTrickType.DoubleArea && trickAreaCount == 2) {
            return true;
        } else {
            return false;
        }
    }
    #endregion
}
