/*
 * Drives mouse look, walking, sprinting, slope climbing and jumping through typed lines, checking
 * the player, camera, holder and body against expected numbers.
 */
using UnityEngine;
using Xunit;

public class LookAndMoveTests
{
    [Fact]
    public void MouseTurnsCameraAndBodyAndPitchStopsAt90()
    {
        var scene = Scene.Build();
        scene.Run("mouse 4 -2");
        // Mouse X 4 turns yaw by 10, and mouse Y -2 turns pitch by 4.
        Assert.True(scene.cam.eulerAngles == new Vector3(4, 10, 0));
        Assert.Equal(10, scene.player.transform.eulerAngles.y, 3);
        scene.Run("mouse 0 -100");
        Assert.Equal(90, scene.cam.eulerAngles.x, 3);
        scene.Run("mouse 0 100");
        // Pitch stops at -90, which eulerAngles reports as 270.
        Assert.Equal(270, scene.cam.eulerAngles.x, 3);
    }

    [Fact]
    public void WalkPushesAlongOrientationAndSprintGoesFarther()
    {
        var scene = Scene.Build();
        scene.Run("mouse 36 0");
        // After the 36-unit turn, forward is +x, so 50 frames of W move x past 3 while z stays
        // near 0 and y stays on the ground at 1.
        scene.Run("W x50");
        var walked = scene.player.transform.position;
        Assert.True(walked.x > 3 && walked.z < 0.01f && walked.y == 1);
        Assert.True(scene.camHolder.position == walked + new Vector3(0, 0.6f, 0));
        Assert.Equal(scene.controller.groundDrag, scene.body.drag);

        int walking = Animator.StringToHash("Walking");
        scene.Run("W D");
        Assert.True(scene.gunAnimator.GetBool(walking));
        scene.Run("D");
        Assert.True(scene.gunAnimator.GetBool(walking));
        scene.Run("");
        Assert.False(scene.gunAnimator.GetBool(walking));

        scene = Scene.Build();
        scene.Run("mouse 36 0");
        scene.Run("W LeftShift x50");
        Assert.True(scene.player.transform.position.x > walked.x + 1);
    }

    [Fact]
    public void WalkingOntoTheRampClimbsAlongTheSlope()
    {
        var scene = Scene.Build();
        scene.player.transform.position = new Vector3(8, 1, 0);
        scene.Run("W x60");
        Assert.True(scene.player.transform.position.y > 2);
        Assert.True(scene.body.velocity.y > 0.1f);
    }

    [Fact]
    public void JumpOnlyFromTheGround()
    {
        var scene = Scene.Build();
        scene.Run("Space");
        // Exactly 5 shows the jump velocity is set after this frame's physics step, which would
        // otherwise have taken gravity off it.
        Assert.Equal(5, scene.body.velocity.y, 3);
        scene.Run("x10");
        Assert.True(scene.player.transform.position.y > 1.3f);
        scene.Run("x50");
        Assert.True(scene.player.transform.position == new Vector3(0, 1, 0));

        scene.player.transform.position = new Vector3(0, 10, 0);
        // Five frames leave the player falling in mid-air, where Space adds nothing and drag
        // switches to airDrag.
        scene.Run("x5");
        scene.Run("Space");
        Assert.True(scene.body.velocity.y < -1);
        Assert.Equal(scene.controller.airDrag, scene.body.drag);
    }
}
