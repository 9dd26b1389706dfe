/*
 * Tests two item components on a hero tagged Player. ItemBuffs must add stat modifiers on
 * activation and remove them all on deactivation, with a count that depends on the game mode.
 * Armor must turn on its pieces and swap the body material when enabled. On a hit it flashes hit
 * materials for one flash duration and then restores them, and it hides its pieces when disabled.
 */
using UnityEngine;
using Xunit;

public class ItemTests : SceneTest {
    static GameObject Hero(){
        GameObject hero = new GameObject("Hero");
        hero.tag = "Player";
        hero.AddComponent<StatController>();
        return hero;
    }

    /// <summary>
    /// A null parent leaves the object at the scene root, because Child uses parent?.transform.
    /// </summary>
    static GameObject Shown(GameObject parent, string name, Material material){
        GameObject shown = Child(parent, name);
        shown.AddComponent<MeshRenderer>().material = material;
        return shown;
    }

    /// <summary>
    /// Tournament mode expects two modifiers from one buff entry, and Campaign expects one.
    /// </summary>
    [Theory]
    [InlineData(Constants.GAME_MODE.Tournament, 2)]
    [InlineData(Constants.GAME_MODE.Campaign, 1)]
    public void DeactivatingTakesOffWhatActivatingAdded(Constants.GAME_MODE mode, int added){
        StatController stats = Hero().GetComponent<StatController>();
        Constants.gameMode = mode;
        Profile.levelHasStarted = true;
        ItemBuffs item = new GameObject("Item").AddComponent<ItemBuffs>();
        item.buffsByLevel = new StatModifierByLevel[] {
            new StatModifierByLevel() { StatName = StatType.Health, ModifierType = StatModifierType.PercentMult, Amount = 10, AmountPerLevel = 5 }
        };

        item.ActivateStatMods(2);
        Assert.Equal(added, stats.modifiers.Count);
        // At level 2 each modifier is 10 + 5 × 2 = 20, the base Amount plus AmountPerLevel per
        // level.
        Assert.All(stats.modifiers, modifier => Assert.Equal(20, modifier.Amount));
        item.DeactivateStatMods(2);
        Assert.Empty(stats.modifiers);
    }

    [Fact]
    public void ArmorShowsItselfAndFlashesWhenHit(){
        Material body = new Material(), hair = new Material(), armored = new Material(), hit = new Material();
        Material plate = new Material(), helmet = new Material(), helmetHit = new Material();
        GameObject model = Child(Hero(), "barbarian_01");
        Renderer bodyRenderer = Shown(model, "barbarian", body).renderer;
        Renderer hairRenderer = Shown(model, "barbarian_hair", hair).renderer;
        GameObject piece = Shown(null, "Helmet", helmet);
        // The piece and the armor both start inactive, so activating the armor below is what
        // switches the piece on and sets the body material.
        piece.SetActive(false);
        GameObject armorObject = Shown(null, "Armor", plate);
        armorObject.SetActive(false);
        Armor armor = armorObject.AddComponent<Armor>();
        armor.armorMaterial = plate;
        armor.armorPieces = new GameObject[] { piece };
        armor.armorPiecesMaterials = new Material[] { helmet };
        armor.armorPiecesHitMaterials = new Material[] { helmetHit };
        armor.heroBodyMaterial = armored;
        armor.hitMaterial = hit;

        armorObject.SetActive(true);
        Assert.True(piece.activeSelf);
        Assert.Same(armored, bodyRenderer.material);

        armorObject.SendMessage("HitFlash");
        Host.Frame();
        // The order is armor, body, hair, piece: the first three all take the shared hit material,
        // while the piece takes its own hit material.
        Assert.Equal(new Material[] { hit, hit, hit, helmetHit }, new Material[] { armorObject.renderer.material, bodyRenderer.material, hairRenderer.material, piece.renderer.material });
        // Frames run until Time.time passes HIT_FLASH_DURATION, and one more frame follows before
        // the check.
        while(Time.time <= Constants.HIT_FLASH_DURATION){
            Host.Frame();
        }
        Host.Frame();
        // After the flash the body goes back to the armored material, not to its own body
        // material.
        Assert.Equal(new Material[] { plate, armored, hair, helmet }, new Material[] { armorObject.renderer.material, bodyRenderer.material, hairRenderer.material, piece.renderer.material });

        armorObject.SetActive(false);
        Assert.False(piece.activeSelf);
    }
}
