/*
 * Builds a small first-person level in code and drives it with typed input. Build resets the
 * engine, then wires up the ground, ramp, player, camera rig, gun and target, filling private
 * script fields by reflection. Run turns one line into held keys, a mouse delta and a frame count,
 * then steps the engine that many frames. State then reports positions, angles, ammo, the target
 * and the cursor. The public fields keep each piece reachable between lines.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scene, built in code as the scene file would hold it, and typed frames of input run on it.
/// </summary>
public class Scene
{
    public const int groundLayer = 3;

    public GameObject player, target;
    public playerController controller;
    public Rigidbody body;
    public Transform cam, camHolder, weaponHolder, gun;
    public gunScript gunScript;
    public Animator gunAnimator;
    public MeshRenderer bullet;
    public GunData gunData;
    public Text counter;
    public Target targetScript;

    public static Scene Build()
    {
        // Clear must come first: every new GameObject adds itself to the shared Engine.objects, so
        // objects from an earlier Build would keep running.
        Engine.Clear();
        var s = new Scene();

        // Ground's top is at y 0, so the 2-tall player centred at y 1 starts resting on it.
        Box("Ground", new Vector3(0, -0.5f, 0), new Vector3(100, 1, 100)).layer = groundLayer;
        var ramp = Box("Ramp", new Vector3(8, 2.95f, 10), new Vector3(4, 1, 20));
        ramp.transform.rotation = Quaternion.Euler(-20, 0, 0);
        ramp.layer = groundLayer;

        // Engine runs Start and Update in creation order, objects first and then their components,
        // so reordering these lines changes which script sees another's changes first.
        s.player = Box("Player", new Vector3(0, 1, 0), new Vector3(1, 2, 1));
        s.body = s.player.AddComponent<Rigidbody>();
        s.controller = s.player.AddComponent<playerController>();
        s.controller.rb = s.body;
        s.controller.orientation = Child("Orientation", s.player.transform, Vector3.zero).transform;
        var camPos = Child("CamPos", s.player.transform, new Vector3(0, 0.6f, 0)).transform;
        s.controller.groundCheck = Child("GroundCheck", s.player.transform, new Vector3(0, -1, 0)).transform;
        // Serialize finds only non-public instance fields; a wrong name gives null from GetField,
        // and the call then throws.
        Serialize(s.controller, "groundLayer", (LayerMask)(1 << groundLayer));

        // The holder is a root object, not the player's child, placed at CamPos's world position
        // (0, 1.6, 0) and handed camPos through its CameraHolder.
        s.camHolder = Child("CameraHolder", null, camPos.position).transform;
        s.camHolder.gameObject.AddComponent<CameraHolder>().camPos = camPos;
        s.cam = s.controller.cam = Child("Camera", s.camHolder, Vector3.zero).transform;
        s.weaponHolder = Child("WeaponHolder", s.cam, new Vector3(0.3f, -0.25f, 0.5f)).transform;
        var sway = s.weaponHolder.gameObject.AddComponent<weaponSway>();
        sway.swaySmooth = 8;
        sway.swayMultiplier = 2;

        // One GunData instance is shared by UI, Sights and gunScript, so each sees the others'
        // changes to ammo, chamber and reload state.
        s.gunData = new GunData
        {
            name = "Pistol", magSize = 7, currentAmmo = 7, bulletInChamber = true, damage = 50, maxDistance = 100,
            impactForce = 50, sightingPos = new Vector3(-0.3f, 0.1f, -0.1f), sightingRot = Quaternion.Euler(-2, 0, 0),
        };
        var ammoCounter = new GameObject("AmmoCounter");
        s.counter = ammoCounter.AddComponent<Text>();
        var ui = ammoCounter.AddComponent<UI>();
        ui.AmmoCounter = s.counter;
        Serialize(ui, "gunData", s.gunData);

        s.gun = Child("Gun", s.weaponHolder, Vector3.zero).transform;
        s.gunAnimator = s.gun.gameObject.AddComponent<Animator>();
        // Clips last one second here; when Shooting or Rack slide ends, enableShoot or enableCock
        // is sent to every component on Gun.
        s.gunAnimator.AddEvent("Shooting", "enableShoot");
        s.gunAnimator.AddEvent("Rack slide", "enableCock");
        var sights = s.gun.gameObject.AddComponent<Sights>();
        Serialize(sights, "gunData", s.gunData);
        s.gunScript = s.gun.gameObject.AddComponent<gunScript>();
        s.gunScript.barrelRaycast = Child("Barrel", s.gun, new Vector3(0, 0.05f, 0.2f)).transform;
        s.bullet = s.gunScript.mrBullet = Child("Bullet", s.gun, new Vector3(0, 0, 0.05f)).AddComponent<MeshRenderer>();
        s.gunScript.UIScript = ui;
        s.gunScript.sightScript = sights;
        Serialize(s.gunScript, "gunData", s.gunData);
        Serialize(s.gunScript, "gunAnimator", s.gunAnimator);

        s.target = Box("Target", new Vector3(0, 1, 10), new Vector3(1, 2, 1));
        s.targetScript = s.target.AddComponent<Target>();
        // Drag 1 keeps 1 - 1 × 0.02 = 98% of the target's speed each physics step after a shot
        // pushes it.
        s.target.AddComponent<Rigidbody>().drag = 1;
        return s;
    }

    static GameObject Child(string name, Transform parent, Vector3 localPosition)
    {
        var gameObject = new GameObject(name);
        gameObject.transform.parent = parent;
        gameObject.transform.localPosition = localPosition;
        return gameObject;
    }

    static GameObject Box(string name, Vector3 position, Vector3 size)
    {
        var gameObject = Child(name, null, position);
        gameObject.AddComponent<BoxCollider>().size = size;
        return gameObject;
    }

    /// <summary>Sets a [SerializeField] field, as the engine's loader does.</summary>
    static void Serialize(object component, string field, object value) =>
        component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(component, value);

    /// <summary>
    /// One typed line: the KeyCodes held, optionally `mouse DX DY` and `xN` to hold it N frames.
    /// Returns the state after it, or which word is no KeyCode, running nothing.
    /// </summary>
    public string Run(string line)
    {
        var keys = new List<KeyCode>();
        float mouseX = 0, mouseY = 0;
        int frames = 1;
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Key names are case-sensitive, so 'w' is rejected, but a number such as '5' passes as the
        // KeyCode with that value, W; a later xN overrides an earlier one.
        for (int i = 0; i < words.Length; i++)
        {
            if (words[i] == "mouse" && i + 2 < words.Length && float.TryParse(words[i + 1], out mouseX) && float.TryParse(words[i + 2], out mouseY))
                i += 2;
            else if (words[i].StartsWith('x') && int.TryParse(words[i][1..], out frames)) { }
            else if (Enum.TryParse(words[i], out KeyCode key) && Enum.IsDefined(key)) keys.Add(key);
            else return "not a KeyCode: " + words[i];
        }
        // Keys and mouse delta repeat on every frame, but Input.previous is updated after each
        // frame. GetKeyDown therefore fires only on the first frame, and only if the key was up
        // before. 'W x50' is one press held for 50 × 0.02 = 1 s, and 'x0' just reports the state.
        for (int frame = 0; frame < frames; frame++)
            Engine.Frame(keys, mouseX, mouseY);
        return State();
    }

    public string State()
    {
        string targetState = Engine.objects.Contains(target) ? $"{targetScript.health} at {target.transform.position}" : "destroyed";
        return $"t={Time.time:F2} pos={player.transform.position} vel={body.velocity} pitch={cam.eulerAngles.x:F1} yaw={cam.eulerAngles.y:F1}" +
            $" holder={camHolder.position} gun={gun.localPosition} {gun.localRotation.eulerAngles} sway={weaponHolder.localRotation.eulerAngles}" +
            $" ammo={counter.text} chamber={gunData.bulletInChamber} reloading={gunData.reloading} bullet={bullet.enabled}" +
            $" target={targetState} cursor={Cursor.lockState} visible={Cursor.visible}";
    }
}
