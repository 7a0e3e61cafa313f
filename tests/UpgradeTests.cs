/*
 * Exercises the Upgrade scene's UI by clicking named handlers, toggling items in the generated
 * list panels, and reading back both on-screen texts and PlayerPrefs. The helpers load the scene
 * with seeded prefs, tick drops into the selection slots, and read a slot's texts. The tests cover
 * drop paging, recipe checking and combining, weapon equipping and its later effect in Level1,
 * part upgrades with speed limits, and the recipe and needed-material panels. Most assertions
 * depend on the saved keys the scene reads and writes, such as "AP", drop names, "<part>Lv" levels
 * and "MainWeapon".
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The Upgrade scene.</summary>
public class UpgradeTests : LevelTest
{
    /// <summary>
    /// Runs two frames after loading so that the scene has filled its panels and texts before a
    /// test reads or clicks them.
    /// </summary>
    void Upgrade(params (string key, object value)[] prefs)
    {
        Level("Upgrade", prefs);
        Run("frames 2");
    }

    UpgraeUI_Contorler Ui => Find("Canvas").GetComponent<UpgraeUI_Contorler>();

    /// <summary>Ticks the own-drops items by drop id (children 6.. are the items).</summary>
    void Machine(params int[] dropIds)
    {
        // Opens the own-drops panel and waits one frame before the toggles are set. Closing the
        // panel afterwards is what moves the ticked drops into the selection slots.
        Run("click Canvas cmdSelectItem\nframes 1");
        foreach (int id in dropIds) Run($"set Canvas/pnlHaveItems/#{6 + id}/Toggle on");
        Run("click Canvas CloseHaveItem");
    }

    /// <summary>
    /// Reads the text child at index `text` of selection slot i. Index 2 shows the owned count and
    /// index 1 the count a recipe needs. For example, owning 5 Condencer shows "5" at index 2, and
    /// after a recipe check "4" appears at index 1.
    /// </summary>
    static string Slot(int i, int text) => Find("Canvas/SelectedDropsContianer").transform.GetChild(i).GetChild(text).GetComponent<TMPro.TMP_Text>().text;

    [Fact]
    public void OwnDropsShowKnownAndUnknownInPagesOfSix()
    {
        // Eye is drop id 8, so it sits at child #14. Drop id 0 at #6 is unowned, so it shows
        // "Unknown", a black picture, and a hidden toggle that cannot be used.
        Upgrade(("Eye", 3));
        Run("click Canvas showHaveItem\nframes 1");
        Assert.Equal("Eye", Text("Canvas/pnlHaveItems/#14/Texts/txtName"));
        Assert.Equal("A part of a machine: Eye.", Text("Canvas/pnlHaveItems/#14/Texts/txtDescription"));
        Assert.Equal("3", Text("Canvas/pnlHaveItems/#14/Texts/txtCount"));
        Assert.Equal("Unknown", Text("Canvas/pnlHaveItems/#6/Texts/txtName"));
        Assert.Equal("0", Text("Canvas/pnlHaveItems/#6/Texts/txtCount"));
        Assert.Equal(new Color(0, 0, 0), Find("Canvas/pnlHaveItems/#6/PictureFrame/Picture").GetComponent<Image>().color);
        Assert.False(Find("Canvas/pnlHaveItems/#6/Toggle").GetComponent<Toggle>().interactable);
        Assert.False(Active("Canvas/pnlHaveItems/#6/Toggle"));

        // Lists which of the twelve item children (indices 6 to 17) are active. Paging shows six
        // at a time, stays on the last page when Next is pressed again, and stays on the first
        // page when Previous is pressed again.
        System.Func<int[]> shown = () => Enumerable.Range(6, 12).Where(i => Find("Canvas/pnlHaveItems").transform.GetChild(i).gameObject.activeSelf).ToArray();
        Assert.Equal(Enumerable.Range(6, 6), shown());
        Run("click Canvas/pnlHaveItems cmdButtonNext");
        Assert.Equal(Enumerable.Range(12, 6), shown());
        Run("click Canvas/pnlHaveItems cmdButtonNext\nclick Canvas/pnlHaveItems cmdButtonNext");
        Assert.Equal(Enumerable.Range(12, 6), shown());
        for (int i = 0; i < 4; i++) Run("click Canvas/pnlHaveItems cmdButtonPrevious");
        Assert.Equal(Enumerable.Range(6, 6), shown());

        // Counts are read again from PlayerPrefs only when UpdateDrosCounts is called.
        PlayerPrefs.SetInt("Black Glass", 2);
        Run("click Canvas/pnlHaveItems UpdateDrosCounts");
        Assert.Equal("2", Text("Canvas/pnlHaveItems/#6/Texts/txtCount"));
    }

    [Fact]
    public void CheckRecipeFindsItByHashAndCombineMakesOneFromTheDrops()
    {
        Upgrade(("Condencer", 5), ("Cooler", 3), ("Fixer", 2), ("Power Source", 2));
        // Drop ids 5, 6, 7 and 10 are children #11, #12, #13 and #16. With four drops chosen, the
        // select button is hidden.
        Machine(5, 6, 7, 10);
        Assert.Equal(new[] { "5", "3", "2", "2" }, Enumerable.Range(0, 4).Select(i => Slot(i, 2)));
        Assert.False(Active("Canvas/butSelectItemButton"));
        // The first click only checks the recipe. It names the result, shows the needed counts and
        // relabels the button "Combine", and it does not change any saved count.
        Run("click Canvas cmdCombinDrops");
        Assert.Equal("Combine", Text("Canvas/txtStartButton"));
        Assert.Equal("Laser Beam", Text("Canvas/txtResultName"));
        Assert.Equal(new[] { "4", "2", "2", "2" }, Enumerable.Range(0, 4).Select(i => Slot(i, 1)));
        Assert.Same(Ui.theWeaponSprites[0], Find("Canvas/ComingFrame/imgComingImage").GetComponent<Image>().sprite);
        Assert.Equal(0, PlayerPrefs.GetInt("Laser Beam"));

        // The second click subtracts each needed count: Condencer 5−4=1, Cooler 3−2=1, Fixer
        // 2−2=0, Power Source 2−2=0. It also adds one Laser Beam and refreshes #11, which is drop
        // id 5 (Condencer).
        Run("click Canvas cmdCombinDrops");
        Assert.Equal(1, PlayerPrefs.GetInt("Laser Beam"));
        Assert.Equal((1, 1, 0, 0), (PlayerPrefs.GetInt("Condencer"), PlayerPrefs.GetInt("Cooler"), PlayerPrefs.GetInt("Fixer"), PlayerPrefs.GetInt("Power Source")));
        Assert.Equal("1", Text("Canvas/pnlHaveItems/#11/Texts/txtCount"));
        Assert.Equal(0, Engine.ErrorCount);
    }

    [Fact]
    public void WrongPickFindsNothingAndTooFewDropsCombineNothing()
    {
        Upgrade(("Condencer", 3), ("Cooler", 3), ("Fixer", 2), ("Power Source", 2));
        Machine(5, 6);
        // Two drops match no recipe, so the result reads NOTHING and the button keeps its "Check
        // Recipe" label.
        Run("click Canvas cmdCombinDrops");
        Assert.Equal("NOTHING", Text("Canvas/txtResultName"));
        Assert.Equal("Check Recipe", Text("Canvas/txtStartButton"));

        // cmdNewRecipy clears every slot, resets the result name and reopens the own-drops panel.
        Run("click Canvas cmdNewRecipy\nframes 1");
        Assert.Equal(0, Find("Canvas/SelectedDropsContianer").transform.childCount);
        Assert.Equal("Unknown", Text("Canvas/txtResultName"));
        Assert.True(Active("Canvas/pnlHaveItems"));
        Run("click Canvas CloseHaveItem");
        Machine(5, 6, 7, 10);
        // With only 3 Condencer against the 4 needed, checking and then combining leaves all
        // counts unchanged.
        Run("click Canvas cmdCombinDrops\nclick Canvas cmdCombinDrops");
        Assert.Equal(0, PlayerPrefs.GetInt("Laser Beam"));
        Assert.Equal(3, PlayerPrefs.GetInt("Condencer"));
    }

    [Fact]
    public void EquippingSpendsApAndACopyAndTheStoryLevelStartsWithIt()
    {
        Upgrade(("AP", 100), ("Laser Beam", 1), ("Auto Aim", 1));
        // Auto Aim is listed for the secondary slot at #7, and Laser Beam for the main slot at #6.
        Run("click Canvas cmdSelectSecondry\nframes 1");
        Assert.Equal("Auto Aim", Text("Canvas/pnlCreatedWeapons/#7/Texts/txtName"));
        Assert.True(Active("Canvas/pnlCreatedWeapons/#7/Toggle"));
        Run("click Canvas CloseCreatedWeapons\nclick Canvas cmdSelectMain\nframes 1");
        Assert.Equal("Laser Beam", Text("Canvas/pnlCreatedWeapons/#6/Texts/txtName"));
        Assert.True(Active("Canvas/pnlCreatedWeapons/#6/Toggle"));
        // Equipping on close costs 40 AP (100 → 60) and one crafted copy. It stores "Liser" as the
        // main weapon and closes the panel.
        Run("set Canvas/pnlCreatedWeapons/#6/Toggle on\nclick Canvas CloseCreatedWeapons");
        Assert.Equal("60", Text("Canvas/txtAvilableAP"));
        Assert.Equal(60, PlayerPrefs.GetInt("AP"));
        Assert.Equal(0, PlayerPrefs.GetInt("Laser Beam"));
        Assert.Equal("Liser", PlayerPrefs.GetString("MainWeapon"));
        Assert.Same(Ui.theWeaponSprites[0], Ui.imgMainWeapon.sprite);
        Assert.False(Active("Canvas/pnlCreatedWeapons"));

        PlayerPrefs.SetString("GameMode", "Story");
        PlayerPrefs.SetInt("Improve BarrelLv", 2);
        // In Story mode, Level1 loads the saved weapon as a resource. The level also applies
        // weapon values, and with barrel level 2 the damage text reads 2.
        Run("scene Level1\nframes 1");
        Assert.Same(Res("Liser"), Player.MainFire);
        Assert.Equal(15, Player.FireCoolDownLimt);
        Assert.Equal("2", Player.txtBultDamage.text);
    }

    [Theory]
    [InlineData(30, 1, "You do not have enoght AP points.")]
    [InlineData(100, 0, "You do not have enoug of the weapon crafted.")]
    public void EquippingIsRefusedWithoutApOrACopy(int ap, int copies, string why)
    {
        Upgrade(("AP", ap), ("Laser Beam", copies));
        // Waiting 150 frames shows that the refusal message is still displayed. Refusal keeps the
        // AP and the default "BasicBult" weapon.
        Run("click Canvas cmdSelectMain\nframes 1\nset Canvas/pnlCreatedWeapons/#6/Toggle on\nclick Canvas CloseCreatedWeapons\nframes 150");
        Assert.Equal("CANNOT BE EQUIPED", Text("Canvas/txtMessageing"));
        Assert.Equal(why, Text("Canvas/txtMessageingDetiles"));
        Assert.Equal(ap, PlayerPrefs.GetInt("AP"));
        Assert.Equal("BasicBult", PlayerPrefs.GetString("MainWeapon"));
    }

    [Fact]
    public void PartUpgradesUseOneImproverPerLevel()
    {
        Upgrade(("Improve Barrel", 2));
        Assert.Equal("0", Text("Canvas/txtBarrlLevel"));
        // Code 9 upgrades the barrel. Each level uses one "Improve Barrel", so two improvers give
        // level 2. A third click is refused and the level stays at 2.
        Run("click Canvas cmdUpdatePart 9");
        Assert.Equal("1", Text("Canvas/txtBarrlLevel"));
        Run("click Canvas cmdUpdatePart 9");
        Assert.Equal(2, PlayerPrefs.GetInt("Improve BarrelLv"));
        Assert.Equal("2", Text("Canvas/txtBarrlLevel"));
        Assert.Equal(0, PlayerPrefs.GetInt("Improve Barrel"));
        Run("click Canvas cmdUpdatePart 9\nframes 150");
        Assert.Equal("UPGRADE NOT POSSIBLE", Text("Canvas/txtMessageing"));
        Assert.Equal(2, PlayerPrefs.GetInt("Improve BarrelLv"));
    }

    [Fact]
    public void BaseAndEngineSpeedsMoveWithinOneAndTheirLevel()
    {
        Upgrade(("Improve BaseLv", 2), ("Improve Base", 1), ("Improve EngineLv", 1));
        // Code 11 raises BaseSpeed by one up to the base level (2), and -11 lowers it, stopping at
        // 1. Neither direction changes the improver count or the level. Code 13 with engine level
        // 1 leaves EngineSpeed at 1.
        Run("click Canvas cmdUpdatePart 11\nclick Canvas cmdUpdatePart 11");
        Assert.Equal(2, PlayerPrefs.GetInt("BaseSpeed"));
        Assert.Equal("2", Text("Canvas/txtBaseSpeed"));
        Run("click Canvas cmdUpdatePart -11\nclick Canvas cmdUpdatePart -11");
        Assert.Equal(1, PlayerPrefs.GetInt("BaseSpeed"));
        Assert.Equal((1, 2), (PlayerPrefs.GetInt("Improve Base"), PlayerPrefs.GetInt("Improve BaseLv")));
        Run("click Canvas cmdUpdatePart 13\nclick Canvas cmdUpdatePart 13");
        Assert.Equal(1, PlayerPrefs.GetInt("EngineSpeed"));
        Assert.Equal(1, PlayerPrefs.GetInt("BaseSpeed"));
    }

    [Fact]
    public void NeededMaterialsOpenAndCloseAndLeavingGoesToTheMenu()
    {
        Upgrade(("Laser Beam", 1));
        // onClickMe on a created weapon adds a recipe panel clone under Canvas. The clone lists
        // the needed counts 4, 2, 2, 2, and its first icon is Condencer.
        Run("click Canvas ShowCreatedWeapons\nframes 1\nclick Canvas/pnlCreatedWeapons/#6 onClickMe");
        var panel = Find("Canvas/pnlViewRecipe(Clone)").transform;
        Assert.Equal("Laser Beam", Text("Canvas/pnlViewRecipe(Clone)/txtName"));
        Assert.Equal(new[] { "4", "2", "2", "2" }, Enumerable.Range(0, 4).Select(i => panel.GetChild(i).GetChild(1).GetComponent<TMPro.TMP_Text>().text));
        Assert.Equal("Condencer", panel.GetChild(0).GetChild(0).GetComponent<Image>().sprite.name);
        // killMe removes the clone within one frame.
        Run("click Canvas/pnlViewRecipe(Clone) killMe\nframes 1");
        Assert.Equal(0, Find("Canvas").transform.ChildrenNamed("pnlViewRecipe(Clone)"));

        // The needed-materials panel opens together with pnlDisable and closes with it.
        Run("click Canvas ShowNeededMats");
        Assert.True(Active("Canvas/pnlNeedMats") && Active("Canvas/pnlDisable"));
        Run("click Canvas CloseNeedMats");
        Assert.False(Active("Canvas/pnlNeedMats") || Active("Canvas/pnlDisable"));
        // CloseUpgrade returns to MainMun within five frames.
        Run("click Canvas CloseUpgrade\nframes 5");
        Assert.Equal("MainMun", Scene);
    }
}

static class UpgradeTestExtensions
{
    /// <summary>
    /// Counts only direct children whose name matches exactly. Deeper descendants are not counted.
    /// </summary>
    public static int ChildrenNamed(this Transform t, string name) =>
        Enumerable.Range(0, t.childCount).Count(i => t.GetChild(i).name == name);
}
