/// <summary>
/// Reasons a synchronized event fired, numbered from 1: AllReached 1, Timeout 2, AlreadyFired 3.
/// </summary>
public enum NPSynchronizedEventFireReason
{
  AllReached = 1,
  Timeout,
  AlreadyFired,
}
