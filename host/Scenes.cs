/*
 * Creates each scene's objects in code. Small helpers make a named object at a local position
 * under an optional parent and add colliders, renderers or one component. The three public
 * builders then set the game components' fields so they point at one another. Objects made with
 * Prefab are templates marked not to run, and the fields set on them and their children are what
 * every instance starts with. SceneManager.ApplyLoad runs a builder inside Engine.Build, so each
 * behaviour's Awake is held until the whole scene exists and every field assigned here is set.
 */
using System;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    // Each scene's objects and components, created in code as the scene file would hold them.
    static class Scenes
    {
        /// <summary>
        /// The parent is set before localPosition, so x, y and z are relative to it. With no parent
        /// they are world coordinates, as for the player at (0, 3, 0).
        /// </summary>
        static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
        {
            var go = new GameObject(name);
            go.transform.parent = parent;
            go.transform.localPosition = new Vector3(x, y, z);
            return go;
        }

        // Built only to be instantiated: it and its children never run.
        static GameObject Prefab(string name) => new GameObject(name) { isPrefab = true };

        /// <summary>
        /// An object with a box collider and a renderer. Its tag defaults to "Untagged", and only
        /// the crusher's two cubes pass "Crushable".
        /// </summary>
        static GameObject Solid(string name, Transform parent, string tag = "Untagged")
        {
            var go = Make(name, parent);
            go.tag = tag;
            go.AddComponent<BoxCollider>();
            go.AddComponent<MeshRenderer>();
            return go;
        }

        /// <summary>
        /// The collider is made a trigger, and behaviour T is added on the same new object. The
        /// player sensors, the tile's top trigger and the spike colliders are built this way.
        /// </summary>
        static GameObject Trigger<T>(string name, Transform parent) where T : MonoBehaviour, new()
        {
            var go = Make(name, parent);
            go.AddComponent<BoxCollider>().isTrigger = true;
            go.AddComponent<T>();
            return go;
        }

        static GameObject With<T>(string name, Transform parent) where T : Component, new()
        {
            var go = Make(name, parent);
            go.AddComponent<T>();
            return go;
        }

        static TextMeshProUGUI Text(string name, Transform parent = null) => Make(name, parent).AddComponent<TextMeshProUGUI>();

        /// <summary>
        /// Reads a preset file from the presets folder beside the running program. A missing file
        /// makes File.ReadAllText throw, which ends the menu build with that exception.
        /// </summary>
        static TextAsset Preset(string file) => new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "presets", file)));

        public static void Menu()
        {
            Make("Settings").AddComponent<SettingsScript>();

            // The five preset assets and two texts are set before MainMenuScript's Awake, which
            // waits for the end of the build.
            var menu = Make("MainMenu").AddComponent<MainMenuScript>();
            menu.filePresetDefault = Preset("default.txt");
            menu.filePreset1 = Preset("preset1.txt");
            menu.filePreset2 = Preset("preset2.txt");
            menu.filePreset3 = Preset("preset3.txt");
            menu.filePreset4 = Preset("preset4.txt");
            menu.textPresetContents = Text("PresetContents");
            menu.textCurrentPresetLabel = Text("PresetLabel");

            // Game's type command finds this object by the name "Terminal" and takes its
            // TMP_InputField, so that name and component must stay together.
            var terminal = Make("Terminal");
            var field = terminal.AddComponent<TMP_InputField>();
            field.textComponent = Text("TerminalText", terminal.transform);
            var controller = terminal.AddComponent<menuInputTerminalController>();
            // The controller gets the text child's object, not the Terminal object that holds the
            // input field.
            controller.terminalInputField = field.textComponent.gameObject;
            controller.MainMenu = menu.gameObject;
            // The submitted string is dropped; the listener only calls submitTerminal. Game's type
            // command reaches it by invoking onSubmit.
            field.onSubmit.AddListener(_ => controller.submitTerminal());

            // Game's click command finds buttons by name, so "click Play" runs PlayGame in the
            // menu and LoseController's PlayGame on the lose screen.
            Make("Play").AddComponent<Button>().onClick.AddListener(menu.PlayGame);

            var slider = Make("Slider");
            var display = slider.AddComponent<SliderScript>();
            display.title = "worldSize";
            // The display and the slider both start at 20, set separately. The listener is
            // attached only after control.value is set, so that first value never reaches
            // ValueChange.
            display.value = 20;
            display.TitleText = Text("SliderTitle", slider.transform);
            display.ValueText = Text("SliderValue", slider.transform);
            var control = slider.AddComponent<Slider>();
            control.value = 20;
            control.onValueChanged.AddListener(display.ValueChange);
        }

        /// <summary>
        /// A LevelLoader with a CrossFade child holding an Animator. The arena and the lose screen
        /// each build their own with this helper.
        /// </summary>
        static GameObject LevelLoader()
        {
            var loader = Make("LevelLoader");
            var fade = Make("CrossFade", loader.transform);
            fade.AddComponent<Animator>();
            loader.AddComponent<LevelLoader>().crossFade = fade;
            return loader;
        }

        public static void Arena()
        {
            // A root object, so it starts at (0, 3, 0) in world space.
            var player = Make("Player", null, 0, 3, 0);
            player.AddComponent<CharacterController>();
            var controller = player.AddComponent<PlayerController>();
            controller.jumpDelay = 1;
            // Four trigger sensors, one per horizontal direction, placed 0.6 out along +x, -x, +z
            // and -z from the player's centre.
            controller.sensorPosX = Trigger<PlayerSensorScript>("SensorPosX", player.transform);
            controller.sensorNegX = Trigger<PlayerSensorScript>("SensorNegX", player.transform);
            controller.sensorPosZ = Trigger<PlayerSensorScript>("SensorPosZ", player.transform);
            controller.sensorNegZ = Trigger<PlayerSensorScript>("SensorNegZ", player.transform);
            controller.sensorPosX.transform.localPosition = new Vector3(0.6f, 0, 0);
            controller.sensorNegX.transform.localPosition = new Vector3(-0.6f, 0, 0);
            controller.sensorPosZ.transform.localPosition = new Vector3(0, 0, 0.6f);
            controller.sensorNegZ.transform.localPosition = new Vector3(0, 0, -0.6f);
            // At this point the player's only children are the four sensors, so each is shrunk to
            // 0.2. The Light is added after this loop and keeps scale 1.
            foreach (Transform sensor in player.transform)
                sensor.localScale = new Vector3(0.2f, 0.2f, 0.2f);
            // HoverCube is a root object, and its renderer starts disabled.
            controller.hoverCube = With<MeshRenderer>("HoverCube", null);
            controller.hoverCube.GetComponent<MeshRenderer>().enabled = false;
            Make("Light", player.transform, 0, 2, 0).AddComponent<LightController>();

            var camera = Make("Main Camera");
            camera.AddComponent<Camera>().fieldOfView = 60;
            var follow = camera.AddComponent<CameraController>();
            follow.target = player.transform;
            // The pivot is its own root object, not a child of the camera or the player.
            follow.pivot = Make("Pivot").transform;
            follow.LevelLoader = LevelLoader();
            follow.rotateSpeed = 2;
            follow.maxViewAngle = 60;
            follow.minViewAngle = 20;
            controller.camera = camera;

            // Tile template: a box collider and renderer, plus a trigger child on the top face,
            // 0.5 up and 0.2 thick, carrying tileGroundScript.
            var tile = Prefab("Tile");
            tile.AddComponent<BoxCollider>();
            var tileTrigger = Trigger<tileGroundScript>("TileTrigger", tile.transform);
            tileTrigger.transform.localPosition = new Vector3(0, 0.5f, 0);
            tileTrigger.transform.localScale = new Vector3(1, 0.2f, 1);
            var falling = tileTrigger.GetComponent<tileGroundScript>();
            falling.mode = 1;
            // DelayIndicator is a child of the tile itself, not of the trigger, at height 0.48.
            falling.delayIndicator = With<MeshRenderer>("DelayIndicator", tile.transform);
            falling.delayIndicator.transform.localPosition = new Vector3(0, 0.48f, 0);
            falling.defaultMaterial = new Material("Tile");
            falling.secondMaterial = new Material("TileFalling");
            // The tile's renderer gets the very Material object stored as defaultMaterial, so both
            // names refer to one instance.
            tile.AddComponent<MeshRenderer>().sharedMaterial = falling.defaultMaterial;
            // Made with Solid, not Prefab, so SideHoleGround is a root object of the scene and is
            // not marked as a template. It is turned 45 degrees about y.
            var sideHole = Solid("SideHoleGround", null);
            sideHole.transform.rotation = Quaternion.Euler(0, 45, 0);
            sideHole.AddComponent<GroundScript>();
            var ground = Make("Ground").AddComponent<GroundController>();
            ground.tileGround = tile;
            ground.sideHoleGround = sideHole;
            ground.player = player;

            // The four walls are children of Walls, each a solid box with the default tag.
            var walls = Make("Walls").AddComponent<WallController>();
            walls.wallTop = Solid("WallTop", walls.transform);
            walls.wallBottom = Solid("WallBottom", walls.transform);
            walls.wallLeft = Solid("WallLeft", walls.transform);
            walls.wallRight = Solid("WallRight", walls.transform);

            // This one orb template is given to both the score controller and the spike bomb
            // spawner.
            var orb = Prefab("Orb");
            orb.AddComponent<SphereCollider>().isTrigger = true;
            orb.AddComponent<MeshRenderer>();
            orb.AddComponent<OrbScript>();
            var score = Make("Score").AddComponent<ScoreController>();
            score.topText = Make("TopText", score.transform);
            score.bottomText = Make("BottomText", score.transform);
            score.leftText = Make("LeftText", score.transform);
            score.rightText = Make("RightText", score.transform);
            // Backboard, OrbHolder and ScoreGUI are made later and as root objects, so only the
            // four side texts get a TextMeshPro.
            foreach (Transform side in score.transform)
                side.gameObject.AddComponent<TextMeshPro>();
            score.backboard = Make("Backboard");
            score.scoreOrb = orb;
            score.orbHolder = Make("OrbHolder");
            score.player = player;
            score.scoreGUI = Text("ScoreGUI");
            // The player controller gets the score object and the score controller gets the
            // player, so each can reach the other.
            controller.scoreController = score.gameObject;

            var jumps = Make("JumpProgress").AddComponent<JumpProgressScript>();
            // The bar template holds only a renderer; the ready and charging materials are set on
            // JumpProgressScript instead.
            jumps.progressBarPrefab = Prefab("Bar");
            jumps.progressBarPrefab.AddComponent<MeshRenderer>();
            jumps.completeProgressMaterial = new Material("JumpReady");
            jumps.incompleteProgressMaterial = new Material("JumpCharging");
            jumps.player = player;

            // HoleWall template: holeObstacleScript with a start cube and an end cube as children.
            // WallSpawner holds the template.
            var holeWall = Prefab("HoleWall");
            var hole = holeWall.AddComponent<holeObstacleScript>();
            hole.startCube = Solid("StartCube", holeWall.transform);
            hole.endCube = Solid("EndCube", holeWall.transform);
            Make("WallSpawner").AddComponent<SpawnerScript>().obstacle = holeWall;

            // SpikeBomb template: two trigger spike colliders and two line renderers as children.
            var spikeBomb = Prefab("SpikeBomb");
            var bomb = spikeBomb.AddComponent<SpikeBombScript>();
            bomb.spikes1 = Trigger<SpikeBombCollider>("Spikes1", spikeBomb.transform);
            bomb.spikes2 = Trigger<SpikeBombCollider>("Spikes2", spikeBomb.transform);
            bomb.laserRed = With<LineRenderer>("LaserRed", spikeBomb.transform);
            bomb.laserWhite = With<LineRenderer>("LaserWhite", spikeBomb.transform);
            var bombs = Make("SpikeBombSpawner").AddComponent<SpikeBombController>();
            bombs.scoreOrb = orb;
            bombs.spikeBomb = spikeBomb;

            var crusher = Prefab("Crusher");
            var crush = crusher.AddComponent<crusherScript>();
            // These two cubes are the only objects in the arena tagged Crushable.
            crush.topCube = Solid("TopCube", crusher.transform, "Crushable");
            crush.bottomCube = Solid("BottomCube", crusher.transform, "Crushable");
            crush.laserWhite = With<LineRenderer>("LaserWhite", crusher.transform);
            // The crusher's LaserWhite gets a LaserScript next to its LineRenderer; the spike
            // bomb's LaserWhite does not.
            crush.laserWhite.AddComponent<LaserScript>();
            Make("CrusherSpawner").AddComponent<crusherSpawnerController>().crusher = crusher;

            // Boulder template: a renderer and growBombScript, with no collider added here.
            // DropIndicator has two renderer children, and both templates go to
            // BoulderSpawnerScript.
            var boulder = Prefab("Boulder");
            boulder.AddComponent<MeshRenderer>();
            boulder.AddComponent<growBombScript>();
            var dropIndicator = Prefab("DropIndicator");
            var mark = dropIndicator.AddComponent<DropIndicatorScript>();
            mark.cylinderX = With<MeshRenderer>("CylinderX", dropIndicator.transform);
            mark.cylinderZ = With<MeshRenderer>("CylinderZ", dropIndicator.transform);
            var boulders = Make("BoulderSpawner").AddComponent<BoulderSpawnerScript>();
            boulders.boulder = boulder;
            boulders.dropIndicator = dropIndicator;
        }

        public static void LoseScreen()
        {
            // The lose screen gets its own level loader, a FinalScore text and two buttons, Play
            // and Options, wired to LoseController.
            var lose = Make("LoseController").AddComponent<LoseController>();
            lose.textScore = Text("FinalScore");
            lose.levelLoader = LevelLoader();
            Make("Play").AddComponent<Button>().onClick.AddListener(lose.PlayGame);
            Make("Options").AddComponent<Button>().onClick.AddListener(lose.OpenOptions);
        }
    }
}
