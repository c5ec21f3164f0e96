using UnityEngine;

[System.Serializable]
public class EnemyLifeBar : MonoBehaviour {
	Transform target;
	float startTime = 0;
	public float showDuration = 2;
	public float defaultBarWidth = 50;
	public GUITexture lifeBar;
	public GUITexture backgroundBar;

	// Use this for initialization
	void Start () {
		ToggleShow(false);
	}
	
	// Called by the enemy script, to show/update enemy life
	public void SetTarget(Transform newTarget, float enemyEnergyPercentage) {
		target = newTarget;
		startTime = Time.time;

		// Percentage is a 0..1 fraction, e.g. 0.4 * 50 gives a 20 pixel bar.
		float newWidth = enemyEnergyPercentage * defaultBarWidth;
		Rect guiPos = guiTexture.pixelInset;
		guiPos.width = newWidth; // Changes enemy health bar width
		guiTexture.pixelInset = guiPos;

		ToggleShow(true);
	}

	// Update is called once per frame
	void Update () {
		if (target) {
			// Converts enemy position to 2d and move 2d elements according to it
			Vector3 escreenPoint = Camera.main.WorldToViewportPoint(target.position);
			// Offsets the bar below and to the right of the enemy in viewport units.
			escreenPoint.y -= 0.2F;
			escreenPoint.x += 0.1F;
			transform.position = escreenPoint;
		}

		if (gameObject.guiTexture.enabled) {
			// Hides both bars once showDuration seconds pass without another SetTarget call.
			if (startTime + showDuration < Time.time) {
				ToggleShow(false);
			}
		}
	}

	public void ToggleShow(bool show) {
		lifeBar.enabled = show; // Disabling and enabling 2d elements causes unity to redraw them
		backgroundBar.enabled = show; // Perfect for the enemy life bar
	}
}
