/*
 * Fires, racks, reloads, aims and sways the pistol through typed lines, checking the shared
 * GunData, the ammo counter, the target and the gun's transforms. Waits of x60, 1.2 s, outlast the
 * one-second clips whose end events call enableShoot and enableCock.
 */
using UnityEngine;
using Xunit;

public class GunTests
{
    [Fact]
    public void ShotDamagesAndPushesTargetOncePerClipUntilDestroyed()
    {
        var scene = Scene.Build();
        scene.gunData.damage = 60;
        // The counter shows magazine plus chamber over magSize plus one: 7 + 1 = 8 at start, and 7
        // after one shot.
        scene.Run("Mouse0");
        Assert.Equal(40, scene.targetScript.health);
        Assert.Equal("7 / 8", scene.counter.text);
        // Releasing Mouse0 makes the next press a new key-down, which lands inside the one-second
        // Shooting clip and fires nothing.
        scene.Run("");
        scene.Run("Mouse0");
        Assert.Equal("7 / 8", scene.counter.text);
        scene.Run("x60");
        // This is past the clip's end, and the shot's push has carried the target beyond z 10.2
        // despite drag.
        Assert.True(scene.target.transform.position.z > 10.2f);
        scene.Run("Mouse0");
        Assert.DoesNotContain(scene.target, Engine.objects);
    }

    [Fact]
    public void LastRoundEmptiesChamberThenEmptyPressHidesBullet()
    {
        var scene = Scene.Build();
        scene.gunData.currentAmmo = 0;
        scene.Run("Mouse0");
        Assert.False(scene.gunData.bulletInChamber);
        Assert.Equal("0 / 8", scene.counter.text);
        Assert.Equal(50, scene.targetScript.health);
        scene.Run("x60");
        scene.Run("Mouse0");
        Assert.False(scene.bullet.enabled);
    }

    [Fact]
    public void ReloadModeLoadsOneRoundPerPressAndBlocksFiringAndRacking()
    {
        var scene = Scene.Build();
        scene.Run("Mouse0");
        scene.Run("x60");
        // Blank lines release each key so every press is a fresh key-down; in reload mode the
        // Mouse0 and R presses leave the count at 7.
        foreach (var line in new[] { "E", "", "Mouse0", "", "R", "x60" })
            scene.Run(line);
        Assert.True(scene.gunData.reloading);
        Assert.Equal("7 / 8", scene.counter.text);
        // Each Z press loads one round, taking the count from 7 to 8.
        foreach (var line in new[] { "Z", "", "Z" })
            scene.Run(line);
        Assert.Equal("8 / 8", scene.counter.text);
        foreach (var line in new[] { "E", "", "Mouse0" })
            scene.Run(line);
        Assert.Equal("7 / 8", scene.counter.text);
    }

    [Fact]
    public void RackChambersAMagazineRoundOrClearsTheChamberWhenEmpty()
    {
        var scene = Scene.Build();
        scene.Run("R");
        // Frames so far ran at Time.time 0 to 0.98, so the one-second Rack slide clip begun on the
        // press has not yet ended.
        scene.Run("x49");
        Assert.Equal("8 / 8", scene.counter.text);
        scene.Run("x10");
        Assert.Equal(6, scene.gunData.currentAmmo);
        Assert.Equal("7 / 8", scene.counter.text);

        scene.gunData.currentAmmo = 0;
        scene.Run("R");
        scene.Run("x60");
        Assert.Equal("0 / 8", scene.counter.text);
    }

    [Fact]
    public void AimingMovesGunToSightingPoseAndBack()
    {
        var scene = Scene.Build();
        scene.Run("Mouse1 x20");
        Assert.True(scene.gun.localPosition == scene.gunData.sightingPos);
        Assert.True(scene.gun.localRotation * Vector3.forward == scene.gunData.sightingRot * Vector3.forward);
        scene.Run("x20");
        Assert.True(scene.gun.localPosition == Vector3.zero);
        Assert.True(scene.gun.localRotation * Vector3.forward == Vector3.forward);
        scene.Run("Mouse1 x20");
        scene.Run("x3");
        scene.Run("Mouse1 x20");
        Assert.True(scene.gun.localPosition == scene.gunData.sightingPos);
    }

    [Fact]
    public void MouseMovementSwaysTheWeaponHolderWhichEasesBack()
    {
        var scene = Scene.Build();
        scene.Run("mouse 5 0");
        Assert.True(scene.weaponHolder.localRotation.eulerAngles.y > 1);
        scene.Run("x100");
        Assert.True(scene.weaponHolder.localRotation * Vector3.forward == Vector3.forward);
    }
}
