/// <summary>
/// A change to one stat. Two modifiers with the same values are the same modifier, so a clone
/// removes the one that was added.
/// </summary>
[System.Serializable]
public class StatModifier {
	public StatType stat;
	public StatModifierType type;
	public float amount;
	public int order;

	public StatType StatName { get { return stat; } }
	public StatModifierType ModifierType { get { return type; } }
	public float Amount { get { return amount; } }

	public StatModifier(StatType stat, StatModifierType type, float amount, int order) {
		this.stat = stat;
		this.type = type;
		this.amount = amount;
		this.order = order;
	}

	public object Clone() {
		return new StatModifier(stat, type, amount, order);
	}

	public override bool Equals(object other) {
		StatModifier modifier = other as StatModifier;
		return modifier != null && modifier.stat == stat && modifier.type == type && modifier.amount == amount && modifier.order == order;
	}

	public override int GetHashCode() {
		return stat.GetHashCode() ^ type.GetHashCode() ^ amount.GetHashCode();
	}
}
