/*
 * Adds an item's level-scaled stat modifiers to the player's StatController and removes them
 * again. The caller passes in the level each time.
 */
using UnityEngine;

public class ItemBuffs : MonoBehaviour
{
	public GameObject thePlayer;
  public StatModifier[] buffs;
	public StatModifierByLevel[] buffsByLevel;

	public StatController statController;
  public int currentLevel;

	void Awake ()
  {
		// The player is found by the object name warrior_opt; if that lookup fails, thePlayer
		// keeps its inspector value.
		if (GameObject.Find("warrior_opt") != null)
		{
			thePlayer = GameObject.Find("warrior_opt");
		}
		
  	statController = thePlayer.GetComponent<StatController>();
  }

  public void SetItemLevel (int level)
  {   
      currentLevel = level;
  }

  void OnEnable ()
  {
	}
  void OnDisable ()
  {
  }

  public void ActivateStatMods (int level)
  {
    foreach (StatModifierByLevel buff in buffsByLevel)
    {
      // Each buff is converted for the given level and cloned before it is added.
      statController.AddModifier (buff.TransformToStatModifier (level, 0).Clone () as StatModifier);
      //needed "edge case" because some flat modifiers have to be applied directly to Base stat instead of Flat buff modifier
      if(!Profile.levelHasStarted || Constants.gameMode == Constants.GAME_MODE.ADVENTURE || Constants.gameMode == Constants.GAME_MODE.MATCH || Constants.gameMode == Constants.GAME_MODE.ROYAL) {
        // A flat CurrentHealth buff also adds a FlatBase modifier of the same amount. For example,
        // +20 gives a Flat 20 and a FlatBase 20, but only before the level starts or in Adventure,
        // Match or Royal mode.
        if (buff.ModifierType == StatModifierType.Flat && buff.StatName == StatType.CurrentHealth)
          statController.AddModifier (new StatModifier (StatType.CurrentHealth, StatModifierType.FlatBase, buff.TransformToStatModifier (level, 0).Amount, 0));
      }
    }
  }
  /// <summary>
  /// Modifiers are rebuilt from level, so this must get the same level used for ActivateStatMods.
  /// It removes only the converted buffs, not any FlatBase health modifier.
  /// </summary>
  public void DeactivateStatMods (int level)
  {
    foreach (StatModifierByLevel buff in buffsByLevel)
    {
      statController.RemoveModifier (buff.TransformToStatModifier (level, 0).Clone () as StatModifier);
    }
  }
}
