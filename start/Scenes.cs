// How each scene of the game is built (Unity's scene files are not here): the objects, their components
// and the fields the scene sets. The first scene is the loading screen with the objects kept across scenes.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    public const string First = "Loading";

    /// <summary>Registers every scene and every Resources prefab with the host.</summary>
    public static void Register()
    {
        LayerCollisionMatrix();
        Host.RegisterScene(First, Loading);
        RegisterMenu();
        RegisterLevels();
    }

    /// <summary>The project's Physics 2D settings: the enemies' strikes meet only the hero's layer "player", the hero's
    /// strikes only the enemies' layer "enemy"; on its other layers (dead, casting, dashing, knocked down, spawning,
    /// dying, getting up) an actor is out of the hit checks.</summary>
    static void LayerCollisionMatrix()
    {
        int playerAttack = LayerMask.NameToLayer("playerattack"), enemyAttack = LayerMask.NameToLayer("enemyattack");
        for (int layer = 0; layer < 32; layer++)
        {
            Physics2D.IgnoreLayerCollision(enemyAttack, layer, layer != LayerMask.NameToLayer("player"));
            Physics2D.IgnoreLayerCollision(playerAttack, layer, layer != LayerMask.NameToLayer("enemy"));
        }
    }

    static void Loading()
    {
        var canvas = Build.Ui("CanvasLoading");
        var loading = Build.Add<LoadingControl>(canvas);
        loading.speedRotation = 5;
        loading.ImgRotation = Build.Image("ImgRotation", canvas.transform).transform;
        loading.textLoading = Build.Text("textLoading", canvas.transform, "0%");
        loading.anim = Build.Animator(canvas, true, ("loadingfadein", 0.5f, "EndFadeIn"), ("loadingfadeout", 0.5f, "EndFadeOut"));

        var db = Build.Add<InventoryDatabase>(Build.Obj("InventoryDatabase"));
        db.Weapon = Items("Weapon");
        db.Armor = Items("Armor");
        db.Ring = Items("Ring");
        db.Accessory = Items("Accessory");
        db.sprFrame = Build.Sprites("frame", 7);
        db.sprStar = Build.Sprites("star", 5);
        db.sprelement = Build.Sprites("element", 6);

        Build.Add<GaFbChecking>(Build.Obj("GaFbChecking"));
    }

    static BaseInventoryData[] Items(string kind)
    {
        var items = new BaseInventoryData[5];
        for (int i = 0; i < items.Length; i++)
        {
            items[i] = Build.Data<BaseInventoryData>("Database/Inventory/" + kind + i);
            items[i].spr = Build.Sprite(kind + i); // the item's picture (art: a blank placeholder)
        }
        return items;
    }
}
