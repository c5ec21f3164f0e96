using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The player's stats. A stat is its base plus its Flat modifiers; a FlatBase modifier goes into
/// the base itself, which is how current health rises and falls.
/// </summary>
[System.Serializable]
public class StatController : MonoBehaviour {
	// Base values, indexed by StatType.
	public float[] baseStats = new float[2];
	public List<StatModifier> modifiers = new List<StatModifier>();

	public void AddModifier(StatModifier modifier) {
		if (modifier.ModifierType == StatModifierType.FlatBase)
			baseStats[(int)modifier.StatName] += modifier.Amount;
		else
			modifiers.Add(modifier);
	}

	public void RemoveModifier(StatModifier modifier) {
		modifiers.Remove(modifier);
	}

	public float GetStatValue(StatType stat) {
		float value = baseStats[(int)stat];
		foreach (StatModifier modifier in modifiers) {
			if (modifier.StatName == stat)
				value += modifier.Amount;
		}
		return value;
	}
}
