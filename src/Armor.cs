/*
 * Turns a set of armor piece objects on and off along with this component, and can briefly swap
 * their material for a hit flash.
 */
using System.Collections;
using UnityEngine;

public class Armor : MonoBehaviour
{
  public Material armorMaterial;
	public GameObject[] armorPieces;
	public Material[] armorPiecesMaterials;
	public Material[] armorPiecesHitMaterials;
	public Material armorPiecesMaterial;
	public Material armorPiecesHitMaterial;
	public Texture armorPiecesTexture;

	private static GameObject thePlayer;
	private StatController statController;

	void Awake ()
  {
  	// thePlayer is static, so all Armor instances share it, and each Awake overwrites it with the
  	// object tagged Player.
  	thePlayer = GameObject.FindWithTag("Player");
  	statController = thePlayer.GetComponent<StatController>();
  }

  void OnEnable ()
  {
		foreach (GameObject armorPiece in armorPieces)
		{
			armorPiece.active = true;
		}

		armorPiecesMaterial.SetTexture (0, armorPiecesTexture);
		armorPiecesHitMaterial.SetTexture (0, armorPiecesTexture);
  }

  void OnDisable ()
  {
		foreach (GameObject armorPiece in armorPieces)
		{
			// Unlike OnEnable, this skips null entries, which by Unity's null check includes
			// pieces already destroyed.
			if (armorPiece != null)
			{
				armorPiece.active = false;
			}
		}
  }

	private IEnumerator HitFlash ()
	{
		for (var i = 0; i < armorPieces.Length; i++)
		{
			// During the flash every piece gets the single shared hit material, not an entry from
			// armorPiecesHitMaterials.
			armorPieces[i].renderer.material = armorPiecesHitMaterial;
		}

		yield return new WaitForSeconds (Constants.HIT_FLASH_DURATION);

		// After HIT_FLASH_DURATION seconds, every piece is set to the shared armorPiecesMaterial,
		// so all pieces end up with the same material whatever they had before.
		for (var i = 0; i < armorPieces.Length; i++)
		{
			armorPieces[i].renderer.material = armorPiecesMaterial;
		}
	}
}
