/// <summary>
/// Modifier kinds: the sword's buff uses Flat, and health changes use FlatBase.
/// </summary>
public enum StatModifierType
{
  Flat,
  FlatBase,
}
