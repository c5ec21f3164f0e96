/// <summary>
/// A hit: how much damage, and of which kind.
/// </summary>
[System.Serializable]
public class DamageInfo {
	public enum ATTACK_TYPE { DAMAGE }

	public float damage;
	public ATTACK_TYPE attackType;

	public DamageInfo(float damage, ATTACK_TYPE attackType) {
		this.damage = damage;
		this.attackType = attackType;
	}
}
