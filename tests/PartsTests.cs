/*
 * Tests two components on bare GameObjects wired by hand, outside any scene. One is aWeapon's
 * cool-down-gated FireWeapon; the other is WeoponRecipy's ShowRecipecesNeededDrops filling a needs
 * panel. Drop builds aDrop instances with the id, name and count that the recipe reads.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The parts no scene calls.</summary>
public class PartsTests : EngineTest
{
    /// <summary>
    /// With FireCoolDownRate 2, shots come on the third and sixth of seven calls, one every rate
    /// plus one calls. The clone is named Bult(Clone) and sits at the given 2D position with z 0.
    /// </summary>
    [Fact]
    public void FireWeaponFiresOnceEveryCoolDownPlusOneCalls()
    {
        GameObject bullet = Engine.Prefab("Bult");
        bullet.AddComponent<classBult>();
        var weapon = new GameObject("Weapon").AddComponent<aWeapon>();
        weapon.FireCoolDownRate = 2;
        weapon.BultType = bullet.GetComponent<classBult>();
        Engine.Frame(); // Start takes the cool-down

        int[] counts = new int[7];
        for (int i = 0; i < 7; i++)
        {
            weapon.FireWeapon(new Vector2(1, 2), Quaternion.identity);
            counts[i] = Object.FindObjectsOfType<classBult>().Length;
        }

        Assert.Equal(new[] { 0, 0, 1, 1, 1, 2, 2 }, counts);
        var fired = Object.FindObjectsOfType<classBult>();
        Assert.Equal("Bult(Clone)", fired[0].name);
        Assert.Equal(new Vector3(1, 2, 0), fired[0].transform.position);
    }

    [Fact]
    public void ShowRecipeNeedsFillsOneSlotPerDropAndHidesTheRest()
    {
        // The handler has four slots, each with Picture (Image), Count (TMP_Text) and Check
        // children, in the child order the assertions index.
        GameObject handler = Engine.Prefab("NeedsPanel");
        for (int i = 0; i < 4; i++)
        {
            var slot = new GameObject("Slot" + i);
            slot.transform.SetParent(handler.transform);
            new GameObject("Picture").transform.SetParent(slot.transform);
            slot.transform.GetChild(0).gameObject.AddComponent<Image>();
            new GameObject("Count").transform.SetParent(slot.transform);
            slot.transform.GetChild(1).gameObject.AddComponent<TMP_Text>();
            new GameObject("Check").transform.SetParent(slot.transform);
        }
        // The row's IconFrame/Icon image carries the recipe sprite that the first slot is expected
        // to copy.
        var row = new GameObject("Row");
        var icon = new GameObject("IconFrame");
        icon.transform.SetParent(row.transform);
        new GameObject("Icon").transform.SetParent(icon.transform);
        var recipeSprite = new Sprite("Laser");
        icon.transform.GetChild(0).gameObject.AddComponent<Image>().sprite = recipeSprite;

        var drops = new[] { Drop(5, "Condencer", 4), Drop(6, "Cooler", 2) };
        var recipe = new WeoponRecipy("Laser Beam", "light", drops) { NeededDropShowHandler = handler, InfoHoderReal = row };
        var panel = new GameObject("Panel");

        // Two drops should fill the first two slots with counts 4 and 2, give the first picture
        // the recipe sprite, hide its Check, and deactivate slots 3 and 4.
        recipe.ShowRecipecesNeededDrops(panel.transform);

        // The filled handler is read as the panel's first child.
        Transform shown = panel.transform.GetChild(0);
        Assert.Equal(new[] { "4", "2" }, new[] { 0, 1 }.Select(i => shown.GetChild(i).GetChild(1).GetComponent<TMP_Text>().text));
        Assert.Same(recipeSprite, shown.GetChild(0).GetChild(0).GetComponent<Image>().sprite);
        Assert.False(shown.GetChild(0).GetChild(2).gameObject.activeSelf);
        Assert.Equal(new[] { true, true, false, false }, Enumerable.Range(0, 4).Select(i => shown.GetChild(i).gameObject.activeSelf));
    }

    /// <summary>
    /// Names the GameObject after the drop so the name and dropName match.
    /// </summary>
    static aDrop Drop(int id, string name, int count)
    {
        var drop = new GameObject(name).AddComponent<aDrop>();
        drop.PlayerPref_ID = id;
        drop.dropName = name;
        drop.count = count;
        return drop;
    }
}
