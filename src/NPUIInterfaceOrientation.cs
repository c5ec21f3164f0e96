/// <summary>
/// Interface orientations with explicit values, where LandscapeLeft is 4 and LandscapeRight is 3,
/// so the numbers do not follow declaration order.
/// </summary>
public enum NPUIInterfaceOrientation
{
  Portrait = 1,
  PortraitUpsideDown = 2,
  LandscapeLeft = 4,
  LandscapeRight = 3,
}
