/*
 * Makes the Upgrade scene's templates once and builds the scene itself on each load.
 * RegisterUpgrade creates prefab templates inside Engine.Build, keeps them in static fields and
 * registers Upgrade. The scene builder then hands those templates to the panels and controller, so
 * every load reuses the same templates. Upgrade wires the canvas controller to the drops, weapons,
 * recipe and crafting panels and to its texts, clips and sprites.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>The Upgrade scene: own drops, the recipe machine, the weapon inventory and part upgrades.</summary>
public static partial class Scenes
{
    static GameObject ownItem, dropSlot, weaponItem, neededMats;

    static void RegisterUpgrade()
    {
        Engine.Build(() =>
        {
            ownItem = ItemRow(Engine.Prefab("OneItem"));
            var d = ownItem.AddComponent<aDrop>();
            // Instantiate copies serialized fields, so each clone of this row starts from these
            // values: not set to die, count 0 and blank texts.
            d.ShouldDie = false;
            d.count = 0;
            d.dropName = d.DescriptionEng = "";
            weaponItem = ItemRow(Engine.Prefab("WeaponItem"));
            // Highlight is added after ItemRow, so it is the row's fourth child, index 3, after
            // the frame, the texts and the toggle.
            Obj("Highlight", weaponItem);
            weaponItem.AddComponent<OneItemScript>();

            dropSlot = Engine.Prefab("DropSlot");
            Obj("Picture", dropSlot).AddComponent<Image>();
            Text("txtNeeded", dropSlot, "?");
            Text("txtOwned", dropSlot, "0");

            neededMats = Engine.Prefab("pnlViewRecipe");
            neededMats.AddComponent<pnlViewRecipe>();
            // Slot0 to Slot3 come first, each with a picture and a count, so butClose and txtName
            // end up as children 4 and 5.
            for (int i = 0; i < 4; i++)
            {
                var slot = Obj("Slot" + i, neededMats);
                Obj("Picture", slot).AddComponent<Image>();
                Text("txtCount", slot);
            }
            Obj("butClose", neededMats);
            Text("txtName", neededMats);
            // The recipe panel is a separate template outside the row's tree, so each cloned
            // weapon row keeps pointing at this same template.
            weaponItem.GetComponent<OneItemScript>().pnlShowNeededMats = neededMats;
        });
        SceneManager.Register("Upgrade", Upgrade);
    }

    /// <summary>A list row: child 0 holds the picture, child 1 name, text and count, child 2 the toggle.</summary>
    static GameObject ItemRow(GameObject row)
    {
        // The image sits inside PictureFrame, so child 0 of the row is the frame and the Image is
        // one level further down.
        Obj("Picture", Obj("PictureFrame", row)).AddComponent<Image>();
        var texts = Obj("Texts", row);
        Text("txtName", texts);
        Text("txtDescription", texts);
        Text("txtCount", texts);
        Obj("Toggle", row).AddComponent<Toggle>();
        return row;
    }

    /// <summary>A paged panel: its 6 fixed children come first, the last of them is the locator.</summary>
    static T Paged<T>(string name, GameObject canvas) where T : PageChanger
    {
        var panel = Obj(name, canvas);
        foreach (string n in new[] { "butNext", "butPrevious", "butClose", "lblTitle", "imgFrame" }) Obj(n, panel);
        var p = panel.AddComponent<T>();
        // Because it is made after the five named children, the locator is the sixth child, index
        // 5.
        p.theLocator = Obj("Locator", panel);
        p.theLocator.transform.localPosition = new Vector3(-600, 300, 0);
        return p;
    }

    static TMP_Text Typed(string name, GameObject parent, string text = "")
    {
        var t = Text(name, parent, text);
        t.gameObject.AddComponent<AnimationText>();
        return t;
    }

    static void Upgrade()
    {
        MainCamera(5);
        var canvas = Obj("Canvas");
        canvas.AddComponent<Canvas>();
        var drops = Paged<OwnDropsPanlContorl>("pnlHaveItems", canvas);
        // Scenes.drops is the class-level drops field, which the local variable of the same name
        // hides here.
        drops.DropPictures = Scenes.drops;
        drops.oneItemDetiles = ownItem;
        var weapons = Paged<WeopenInventory>("pnlCreatedWeapons", canvas);

        // The controller lives on the canvas object itself, alongside the Canvas and the
        // AudioSource added below.
        var ui = canvas.AddComponent<UpgraeUI_Contorler>();
        weapons.theMainCanvaceContorler = ui;
        ui.pnlHaveItems = drops.gameObject;
        ui.pnlCreatedWeapons = weapons.gameObject;
        ui.pnlNeedMats = Obj("pnlNeedMats", canvas);
        ui.pnlDisable = Obj("pnlDisable", canvas);
        ui.LoadingScreen = Loading("LoadingScreen", canvas);
        ui.butSelectItemButton = Obj("butSelectItemButton", canvas);
        ui.txtStartButton = Text("txtStartButton", canvas, "Select Drops");
        ui.aDropObjectForCombine = dropSlot;
        ui.SelectedDropsContianer = Obj("SelectedDropsContianer", canvas).transform;
        ui.SFX_SoundPlayer = canvas.AddComponent<AudioSource>();
        ui.openPanl = Clip("OpenPanel");
        ui.UpgradeDone = Clip("UpgradeDone");
        ui.txtResultName = Text("txtResultName", canvas, "Unknown");
        ui.txtResultDescripation = Typed("txtResultDescripation", canvas, "Unknown");
        ui.txtProfessorHelp = Typed("txtProfessorHelp", canvas);
        ui.txtMessageing = Typed("txtMessageing", canvas);
        ui.txtMessageingDetiles = Typed("txtMessageingDetiles", canvas);
        ui.txtBarrlLevel = Text("txtBarrlLevel", canvas);
        ui.txtHartLevel = Text("txtHartLevel", canvas);
        ui.txtBaseLevel = Text("txtBaseLevel", canvas);
        ui.txtBrainLevel = Text("txtBrainLevel", canvas);
        ui.txtEnginLevel = Text("txtEnginLevel", canvas);
        ui.txtBaseSpeed = Text("txtBaseSpeed", canvas);
        ui.txtEngineSpeed = Text("txtEngineSpeed", canvas);
        ui.txtAvilableAP = Text("txtAvilableAP", canvas, "0");
        var coming = Obj("ComingFrame", canvas);
        coming.AddComponent<Animator>();
        ui.imgComingImage = Obj("imgComingImage", coming);
        ui.imgComingImage.AddComponent<Image>();
        ui.nullImage = Art("Unknown");
        ui.aHandlerRef = weaponItem;
        // Seventeen sprites, with list index i holding the one made for Weapon plus i, from
        // Weapon0 to Weapon16.
        ui.theWeaponSprites = Enumerable.Range(0, 17).Select(i => Art("Weapon" + i)).ToList();
        ui.imgMainWeapon = Img("imgMainWeapon", canvas);
        ui.imgSecondryWeapon = Img("imgSecondryWeapon", canvas);
        ui.imgPassaiveWeapon = Img("imgPassaiveWeapon", canvas);
        var craft = Obj("pnlCraftWeopens", canvas).AddComponent<pnlCraftWeopens>();
        craft.theMainCanvaes = canvas;
        craft.pnlAbilableItems = weapons.gameObject;
    }
}
