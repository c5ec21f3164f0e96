/*
 * Covers equipment effects on the player's stats and visuals, a networked weapon's hit hand-off
 * and the piece-joining level generator. Stat reads values from the StatController on warrior_opt,
 * so every buff check goes through that one component. ItemBuffs and the sword add and remove
 * modifiers there. The generator test builds its three pieces when the registered asset is first
 * loaded and inspects the clones it places.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class EquipmentTests
{
	static float Stat(StatType stat) { return Launch.Get<StatController>("warrior_opt").GetStatValue(stat); }

	[Theory]
	[InlineData(false, Constants.GAME_MODE.DUNGEON, 20)]
	[InlineData(true, Constants.GAME_MODE.DUNGEON, 0)]
	[InlineData(true, Constants.GAME_MODE.ADVENTURE, 20)]
	public void ItemBuffsAddTheirLevelsModifiersAndRemoveThemAgain(bool levelHasStarted, Constants.GAME_MODE mode, float baseRise)
	{
		Launch.Dungeon(firstGame: true);
		// At item level 1 the buffs come from index 1 of each table: +20 health and +2 damage, so
		// damage goes 15 → 17 → 15. In DUNGEON mode once the level has started, health is 100
		// around the buff. In the other two cases 20 more stays even after deactivation.
		Profile.levelHasStarted = levelHasStarted;
		Constants.gameMode = mode;
		ItemBuffs item = Scenes.Obj("Ring").AddComponent<ItemBuffs>();
		item.buffsByLevel = new[] {
			new StatModifierByLevel { stat = StatType.CurrentHealth, type = StatModifierType.Flat, amountByLevel = new float[] { 10, 20 } },
			new StatModifierByLevel { stat = StatType.WEAPON_DMG, type = StatModifierType.Flat, amountByLevel = new float[] { 1, 2 } } };
		item.SetItemLevel(1);
		item.ActivateStatMods(item.currentLevel);
		Assert.Equal(120 + baseRise, Stat(StatType.CurrentHealth));
		Assert.Equal(17, Stat(StatType.WEAPON_DMG));
		item.DeactivateStatMods(1);
		Assert.Equal(100 + baseRise, Stat(StatType.CurrentHealth));
		Assert.Equal(15, Stat(StatType.WEAPON_DMG));
	}

	[Fact]
	public void TheWeaponsBuffsFollowItsEnabling()
	{
		Launch.Dungeon(firstGame: true);
		GameObject sword = GameObject.Find("Sword");
		// The enabled sword adds 5 to a base WEAPON_DMG of 10 and takes it away again when
		// disabled.
		Assert.Equal(15, Stat(StatType.WEAPON_DMG));
		sword.SetActive(false);
		Assert.Equal(10, Stat(StatType.WEAPON_DMG));
		sword.SetActive(true);
		Assert.Equal(15, Stat(StatType.WEAPON_DMG));
	}

	[Fact]
	public void TheArmorShowsItsPiecesAndFlashesOnAHit()
	{
		Launch.Dungeon(firstGame: true);
		Armor armor = Launch.Get<Armor>("Armor");
		GameObject helmet = armor.armorPieces[0];
		// The armour pieces follow the armour's own active state, and the hit material shares the
		// pieces' texture.
		armor.gameObject.SetActive(false);
		Assert.False(helmet.activeSelf);
		armor.gameObject.SetActive(true);
		Assert.True(helmet.activeSelf);
		Assert.Same(armor.armorPiecesTexture, armor.armorPiecesHitMaterial.mainTexture);
		// Any damage swaps in the hit material for HIT_FLASH_DURATION, then puts the normal
		// material back.
		Globals.thePlayerController.ApplyDamage(new DamageInfo(1, DamageInfo.ATTACK_TYPE.DAMAGE));
		Assert.Same(armor.armorPiecesHitMaterial, helmet.renderer.material);
		Program.Wait(Constants.HIT_FLASH_DURATION + 0.05f);
		Assert.Same(armor.armorPiecesMaterial, helmet.renderer.material);
	}

	[Fact]
	public void TheOwnersWeaponSendsOneHitOnAnotherPlayerInOrder()
	{
		Launch.Dungeon(firstGame: true);
		Globals.thePlayer.AddComponent<PhotonView>().isMine = true;
		GameObject mine = Scenes.Obj("MyWeapon", Globals.thePlayer);
		mine.AddComponent<PhotonView>().isMine = true;
		WeaponMP weapon = mine.AddComponent<WeaponMP>();
		GameObject other = Scenes.Obj("OtherPlayer");
		other.tag = "Player";
		other.AddComponent<BoxCollider>();
		other.AddComponent<PhotonView>();
		// The owner's weapon ignores its own player and records a hit on the Player-tagged other
		// object. Serializing writes true once and then false, so a hit is sent only once.
		Program.Touch(mine, Globals.thePlayer);
		Program.Touch(mine, other);
		var sent = new Queue<object>();
		weapon.OnPhotonSerializeView(new PhotonStream(true, sent), new PhotonMessageInfo());
		weapon.OnPhotonSerializeView(new PhotonStream(true, sent), new PhotonMessageInfo());
		Assert.Equal(new object[] { true, false }, sent);
		WeaponMP copy = Scenes.Obj("Copy", other).AddComponent<WeaponMP>();
		// The remote copy reads one value, logs Was Hit and leaves the second value queued.
		Assert.Contains("Was Hit", Output.Of(() => copy.OnPhotonSerializeView(new PhotonStream(false, sent), new PhotonMessageInfo())));
		Assert.Single(sent);
	}

	static GameObject Piece(string name)
	{
		GameObject piece = new GameObject(name);
		// The connectors sit at x = -1 and +1, so pieces joined end to end are placed 2 apart.
		Scenes.Obj("_connectionLeft", piece).transform.localPosition = new Vector3(-1, 0, 0);
		Scenes.Obj("_connectionRight", piece).transform.localPosition = new Vector3(1, 0, 0);
		return piece;
	}

	[Fact]
	public void GenerateLevelJoinsPiecesOnTheirConnectorsUntilTheCountdownRunsOut()
	{
		Launch.Scene(2);
		GameObject[] pieces = null;
		// The pieces exist only after the asset is loaded, and the generator is added inactive.
		// That lets its arrays be filled before it runs on SetActive(true).
		Host.RegisterAsset("pieces", () => { pieces = new[] { Piece("room"), Piece("corridor"), Piece("link") }; return pieces[0]; });
		GameObject generator = Scenes.Obj("Generator", null, false);
		GenerateLevel level = generator.AddComponent<GenerateLevel>();
		level.rooms = new[] { pieces[0], pieces[0], pieces[0], pieces[0] };
		level.corridorsHorizontal = new[] { pieces[1] };
		level.corridorsLinkLeft = level.corridorsLinkRight = new[] { pieces[2], pieces[2], pieces[2] };
		generator.SetActive(true);
		GameObject[] built = GameObject.FindGameObjectsWithTag("Untagged").Where(go => go.name.Contains("(Clone)")).ToArray();
		// 23 clones sit at x = -22 to 22 in steps of 2 around the first room, named 100_room.
		// Every other clone carries a countdown prefix from 0 to 10, with corridor 10 right beside
		// it at x = -2.
		Assert.Equal(23, built.Length);
		Assert.Equal("100_room(Clone)", built[0].name);
		Assert.Equal(Enumerable.Range(-11, 23).Select(i => 2f * i), built.Select(go => go.transform.position.x).OrderBy(x => x));
		Assert.Contains(built, go => go.name == "10_corridor(Clone)" && go.transform.position.x == -2);
		Assert.All(built.Skip(1), go => Assert.InRange(int.Parse(go.name.Split('_')[0]), 0, 10));
	}
}
