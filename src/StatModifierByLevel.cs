/// <summary>
/// A stat change whose amount depends on the item's level.
/// </summary>
[System.Serializable]
public class StatModifierByLevel {
	public StatType stat;
	public StatModifierType type;
	public float[] amountByLevel;

	public StatType StatName { get { return stat; } }
	public StatModifierType ModifierType { get { return type; } }

	public StatModifier TransformToStatModifier(int level, int order) {
		return new StatModifier(stat, type, amountByLevel[level], order);
	}
}
