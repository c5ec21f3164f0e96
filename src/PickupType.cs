/// <summary>
/// Health is value 0, so an unset pickupType means Health.
/// </summary>
public enum PickupType
{
  Health,
  Gold,
}
