using UnityEngine;

/// <summary>
/// Adds and removes stat buffs to the controller for the equipped item
/// </summary>
public class ItemBuffs : MonoBehaviour {
    
    public GameObject thePlayer;
    
    public StatModifier[] buffs;
    public StatModifierByLevel[] buffsByLevel;
    
    public StatController statController;
    public int currentLevel;
    
    /// <summary>
    /// Initializes references, such as Hero and StatController
    /// </summary>
    void Awake(){
        // Throws if no object is tagged Player.
        thePlayer = GameObject.FindWithTag("Player");
        statController = thePlayer.GetComponent<StatController>();
    }
    
    /// <summary>
    /// Sets the item's level
    /// </summary>
    /// <param name="level">Level</param>
    public void SetItemLevel(int level){
        // Only stores the level; it does not re-apply modifiers already added.
        currentLevel = level;
    }

    void OnEnable(){
    }
    
    void OnDisable(){
    }

    /// <summary>
    /// Activates all the stat modifiers
    /// </summary>
    public void ActivateStatMods(int level){
            foreach(StatModifierByLevel mod in buffsByLevel){        
                statController.AddModifier(mod.TransformToStatModifier(level).Clone() as StatModifier);
                // Outside a started level, or in Arcade, CustomGame or Tournament, a percent
                // health bonus is also added as a final multiplier.
                if(Profile.levelHasStarted == false || Constants.gameMode == Constants.GAME_MODE.Arcade || Constants.gameMode == Constants.GAME_MODE.CustomGame || Constants.gameMode == Constants.GAME_MODE.Tournament){
                    if(mod.ModifierType == StatModifierType.PercentMult && mod.StatName == StatType.Health){
                        // DeactivateStatMods removes this extra modifier again.
                        statController.AddModifier(new StatModifier(StatType.Health, StatModifierType.PercentMultFinal, mod.TransformToStatModifier(level).Amount));
                    }
                }
            }
    }
    
    /// <summary>
    /// Deactivates all the stat modifiers
    /// </summary>
    public void DeactivateStatMods(int level){
            foreach(StatModifierByLevel mod in buffsByLevel){
                if(statController != null){
                    statController.RemoveModifier(mod.TransformToStatModifier(level).Clone() as StatModifier);
                    // The final health modifier that ActivateStatMods may have added; none is removed if it didn't.
                    if(mod.ModifierType == StatModifierType.PercentMult && mod.StatName == StatType.Health){
                        statController.RemoveModifier(new StatModifier(StatType.Health, StatModifierType.PercentMultFinal, mod.TransformToStatModifier(level).Amount));
                    }
                }
            }
    }
}
