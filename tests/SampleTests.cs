/*
 * Adds each sample or utility component to a bare host scene, or to a running match where it needs
 * match objects. Each is driven with input, calls and frame counts, and the tests read back
 * positions, camera values or log lines. Scene-changing tests check the active scene and that the
 * load removed the added objects. Active and AssertNoErrors are shared readers for the camera
 * switch and click tests.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The sample and utility scripts, each added to the running scene and driven through the host.</summary>
public class SampleTests
{
    [Fact]
    public void ClickPlacesTheTargetWhereTheRayMeetsTheGround()
    {
        using (var s = new HostSession())
        {
            // AssertNoErrors skips log lines written before this point, so only messages from the
            // clicks count.
            int start = s.Log.Count;
            // The scene's own camera is untagged so the new eye becomes the main camera; it sits
            // 10 above the origin and looks straight down. The ground box's top face lies at y =
            // 0.
            s.Run("set Camera.tag Untagged",
                "add Camera Eye tag=MainCamera transform.position=0,10,0 transform.eulerAngles=90,0,0",
                "add BoxCollider Ground size=100,1,100 transform.position=0,-0.5,0",
                "add PlaceTargetWithMouse Marker", "set PlaceTargetWithMouse.setTargetOn null",
                "mouse 960 540 down", "frames 1", "mouse 960 540 up");
            // A click at screen point 960,540 hits the ground at the origin, and the marker sits
            // at y = 1.5.
            Assert.Equal("(0.0, 1.5, 0.0)", s.Get("PlaceTargetWithMouse.transform.position"));
            // A press at 1440,810 moves the marker to x 5.1, z 2.9 on the same ground.
            s.Run("mouse 1440 810 down", "frames 1");
            Assert.Equal("(5.1, 1.5, 2.9)", s.Get("PlaceTargetWithMouse.transform.position"));
            AssertNoErrors(s, start);
        }
    }

    [Fact]
    public void CameraSwitchCyclesTheCameras()
    {
        using (var s = new HostSession())
        {
            s.Run("add Camera CamA", "add Camera CamB", "add Camera CamC", "add CameraSwitch Switch objects=CamA,CamB,CamC");
            Assert.Equal("CamA", s.Get("CameraSwitch.text.text"));
            // Each call activates only the next camera and shows its name. From CamB, two calls go
            // through CamC and wrap back to CamA.
            s.Run("call CameraSwitch.NextCamera");
            Assert.Equal("CamB", s.Get("CameraSwitch.text.text"));
            Assert.Equal("False True False", Active(s));
            s.Run("call CameraSwitch.NextCamera", "call CameraSwitch.NextCamera");
            Assert.Equal("CamA", s.Get("CameraSwitch.text.text"));
            Assert.Equal("True False False", Active(s));
        }
    }

    [Fact]
    public void LevelResetReloadsTheFirstScene()
    {
        using (var s = new HostSession())
        {
            // Clicking reloads scnLobby, so the reset object and the marker are gone after one
            // frame.
            s.Run("add Transform Marker", "add LevelReset Reset", "click LevelReset", "frames 1");
            Assert.Empty(EngineHost.FindAll(typeof(LevelReset), true));
            Assert.DoesNotContain(EngineHost.FindAll(typeof(Transform), true), t => t.name == "Marker");
            Assert.Equal("scnLobby", SceneManager.GetActiveScene().name);
        }
    }

    [Fact]
    public void SceneAndUrlLoaderResumesLoadsTheSceneAndOpensTheAddress()
    {
        using (var s = new HostSession())
        {
            // MenuOn is called before the loader. The loader's calls must then set timeScale to 1,
            // log the opened address and load scnTraining. The new scene becomes active one frame
            // later, and the loader is destroyed.
            s.Run("add PauseMenu Loader", "add SceneAndURLLoader Loader", "call PauseMenu.MenuOn",
                "call SceneAndURLLoader.LoadURL http://example.org/news", "call SceneAndURLLoader.SceneLoad scnTraining");
            Assert.Contains("OpenURL: http://example.org/news", s.Log);
            Assert.Equal(1f, Time.timeScale);
            s.Run("frames 1");
            Assert.Equal("scnTraining", SceneManager.GetActiveScene().name);
            Assert.Empty(EngineHost.FindAll(typeof(SceneAndURLLoader), true));
        }
    }

    [Fact]
    public void MenuSceneLoaderSpawnsItsMenuOnce()
    {
        using (var s = new HostSession())
        {
            // Two frames give the loader time to spawn, and exactly one menuUI clone must exist.
            s.Run("add MenuSceneLoader MenuLoader", "frames 2");
            Assert.Equal("menuUI(Clone)", s.Get("MenuSceneLoader.m_Go.name"));
            Assert.Single(EngineHost.FindAll(typeof(Transform)), t => t.name == "menuUI(Clone)");
        }
    }

    [Fact]
    public void PinchZoomsTheCameraWithinItsLimits()
    {
        using (var s = new HostSession())
        {
            // Each touch entry gives a position and a per-frame delta. The previous finger gap is
            // 970 - 950 = 20 and the current one is 120. That widening of 100, times ZoomSpeed
            // 0.1, lowers the default 60 field of view to 50.
            s.Run("add Camera Zoom", "add PinchZoom Zoom ZoomSpeed=0.1 ZoomDifference=20,80",
                "touch 900,540,-50,0 1020,540,50,0", "frames 1");
            Assert.Equal("50", s.Get("PinchZoom.FreeCam.fieldOfView"));
            // A single touch changes nothing. Then the gap grows from 100 to 900, a cut of 80 that
            // the lower limit stops at 20.
            s.Run("touch 900,540,-50,0", "frames 1", "touch 500,540,-400,0 1400,540,400,0", "frames 1");
            Assert.Equal("20", s.Get("PinchZoom.FreeCam.fieldOfView"));
            // The gap shrinks from 880 to 120, adding 76, which the upper limit stops at 80.
            s.Run("touch 900,540,-500,0 1020,540,500,0", "frames 1");
            Assert.Equal("80", s.Get("PinchZoom.FreeCam.fieldOfView"));
            // With an orthographic camera the same spread brings the size to 0.1, not to the
            // field-of-view limits.
            s.Run("set PinchZoom.FreeCam.orthographic true", "touch 500,540,-400,0 1400,540,400,0", "frames 1");
            Assert.Equal("0.1", s.Get("PinchZoom.FreeCam.orthographicSize"));
        }
    }

    [Fact]
    public void ConstrainedCameraFollowsWithinItsBox()
    {
        using (var s = new HostSession())
        {
            // The camera follows the target plus the offset. At x = 4 this gives (4, 5, -10),
            // which is inside the box.
            s.Run("add Transform Ball", "add ConstrainedCamera Follow target=Ball offset=0,5,-10 min=-10,2,-20 max=10,10,20",
                "set ConstrainedCamera.target.position 4,0,0", "frames 60");
            Assert.Equal("(4.0, 5.0, -10.0)", s.Get("ConstrainedCamera.transform.position"));
            // At x = 50 the camera stops at the box's max x of 10.
            s.Run("set ConstrainedCamera.target.position 50,0,0", "frames 60");
            Assert.Equal("(10.0, 5.0, -10.0)", s.Get("ConstrainedCamera.transform.position"));
        }
    }

    [Fact]
    public void SpineInputMovesShootsAndJumpsTheModel()
    {
        using (var s = new HostSession())
        {
            s.Run("add SpineboyBeginnerModel Spineboy", "add SpineboyBeginnerInput Spineboy",
                "axis Horizontal -1", "button Fire1", "button Jump", "frames 2");
            var model = s.Find<SpineboyBeginnerModel>();
            Assert.Equal(-1f, model.CurrentSpeed);
            Assert.True(model.FacingLeft);
            Assert.Equal(1, model.ShootCount);
            Assert.Equal(1, model.JumpCount);
        }
    }

    [Fact]
    public void ChimeraAttachesItsPart()
    {
        using (var s = new HostSession())
        {
            // After one frame the gun slot holds the raptor/gun attachment.
            s.Run("add SkeletonRenderer Chimera", "add Chimera Chimera attachmentPath=raptor/gun targetSlot=gun", "frames 1");
            Assert.Equal("raptor/gun", s.Find<Spine.Unity.SkeletonRenderer>().skeleton.FindSlot("gun").Attachment.Name);
        }
    }

    [Fact]
    public void TweenMovesAlongItsPathFacingTheCube()
    {
        using (var s = new HostSession())
        {
            // After 60 frames the target is on its path and facing the cube. By 122 frames it
            // rests at (5, 0, 10).
            s.Run("add TestTween Tween", "frames 60");
            Assert.Equal("(5.8, 6.2, 14.9)", s.Get("TestTween.target.position"));
            Assert.Equal("(-0.3, -0.4, -0.9)", s.Get("TestTween.target.forward"));
            s.Run("frames 62");
            Assert.Equal("(5.0, 0.0, 10.0)", s.Get("TestTween.target.position"));
        }
    }

    [Fact]
    public void CameraControllerSwitchesShotAndFollowCameras()
    {
        using (var s = new HostSession())
        {
            // PlayPrepareAnimation after SetFollowCamera turns the shot camera on. A further
            // SetFollowCamera turns it and OrtaCamera off and enables the follow camera.
            s.Run("add Camera ShotCam", "add Animation ShotCam", "add CameraController Cams ShotCamera=ShotCam",
                "call CameraController.SetFollowCamera", "call CameraController.PlayPrepareAnimation");
            Assert.Equal("True", s.Get("CameraController.ShotCamera.gameObject.activeSelf"));
            s.Run("call CameraController.SetFollowCamera");
            Assert.Equal("False", s.Get("CameraController.ShotCamera.gameObject.activeSelf"));
            Assert.Equal("False", s.Get("CameraController.OrtaCamera.gameObject.activeSelf"));
            Assert.Equal("True", s.Get("CameraController.FollowCamera.enabled"));
        }
    }

    [Fact]
    public void GooglePlayManagerSignsIn()
    {
        using (var s = new HostSession())
        {
            // Clearing the log first leaves only the sign-in lines: activation, then a successful
            // login.
            s.Log.Clear();
            s.Run("add GooglePlayManager Play", "call GooglePlayManager.Initialize");
            Assert.Equal(new[] { "PlayGamesPlatform activated", "Login : True" }, s.Log);
        }
    }

    [Fact]
    public void GAndHKeysPlayASaveAndAGoalInAMatch()
    {
        using (var s = HostSession.Match())
        {
            // After 100 frames, G plays a save. The camera jumps to (138, 1.3, 0) and the keeper
            // animator matches the chosen animation. The static ball shows while the ball animator
            // stays off.
            s.Run("frames 100", "key G", "frames 2");
            Assert.Equal("(138.0, 1.3, 0.0)", s.Get("FollowCamera.transform.position"));
            Assert.Equal(s.Get("GoalKeeper.mCurrentAnimationName"), s.Get("GoalKeeper.GoalKeeperAnimator.CurrentStateName"));
            Assert.Equal("True False", s.Get("GoalKeeper.Ball.activeSelf") + " " + s.Get("GoalKeeper.BallAnimator.gameObject.activeSelf"));
            // 45 frames later the follow camera leaves free mode, and 60 frames more restart the
            // game.
            s.Run("frames 45");
            Assert.Equal("False", s.Get("FollowCamera.FreeCamera"));
            s.Run("frames 60");
            Assert.Contains("RestartGame", s.Log);
            // H plays a goal. The ball animator gets the keeper's corner as a bool and runs at
            // speed 1.5, and the static ball is hidden.
            s.Run("key H", "frames 2");
            string corner = s.Get("GoalKeeper.mCurrentAnimationName");
            Assert.Equal(corner, s.Get("GoalKeeper.GoalKeeperAnimator.CurrentStateName"));
            Assert.True(s.Find<GoalKeeper>().BallAnimator.GetBool(corner));
            Assert.Equal("False True 1.5", s.Get("GoalKeeper.Ball.activeSelf") + " " + s.Get("GoalKeeper.BallAnimator.gameObject.activeSelf") + " " + s.Get("GoalKeeper.BallAnimator.speed"));
        }
    }

    [Fact]
    public void EnemyControllerPlacesTheLanesAndMovesAPassedDefenderAhead()
    {
        using (var s = HostSession.Match(mode: "TimeAttack"))
        {
            // The placer starts four defenders at x 15 to 30, 5 apart, the same spacing Time
            // Attack uses.
            s.Run("add EnemyController Placer Enemies=Enemy0,Enemy1,Enemy2,Enemy3 LastEnemyPosition=Enemy3",
                "call EnemyController.InitializeTimeAttack CharacterManager", "call GoalManager.GoalSuccess false");
            Assert.Equal("15 20 25 30", string.Join(" ", Enumerable.Range(0, 4).Select(i => s.Get("EnemyController.Enemies." + i + ".transform.position.x"))));
            // Substitution moves defender 0 to 32.5, which is 2.5 past the last defender at 30, in
            // one of the PositionZList lanes.
            s.Run("call EnemyController.Substitution");
            Assert.Equal("32.5", s.Get("EnemyController.Enemies.0.transform.position.x"));
            Assert.Contains(s.Get("EnemyController.Enemies.0.transform.position.z"), s.Get("EnemyController.PositionZList").Trim('[', ']').Split(", "));
            // Movement is allowed again within 3 s.
            s.Run("frames 90");
            Assert.Equal("True", s.Get("EnemyController.CanMovement"));
        }
    }

    [Fact]
    public void GlowFadesInAndOutAgainUntilStopped()
    {
        using (var s = new HostSession())
        {
            // PlaySpeed 2 fades in over half a second (15 frames) and out over the next 15. It
            // then stops playing until GlowRepeatRate restarts it after about 1 s.
            s.Run("add Image Glow", "add Glow Glow PlaySpeed=2 GlowRepeatRate=1", "call Glow.StartFadeIn", "frames 15");
            Assert.Equal("1", s.Get("Glow.Image.color.a"));
            s.Run("frames 15");
            Assert.Equal("0 False", s.Get("Glow.Image.color.a") + " " + s.Get("Glow.mIsPlaying"));
            s.Run("frames 31");
            Assert.Equal("True", s.Get("Glow.mIsPlaying"));
            // Stop ends the cycle and disables the image within 2 s.
            s.Run("call Glow.Stop", "frames 60");
            Assert.Equal("False False", s.Get("Glow.Image.enabled") + " " + s.Get("Glow.mIsPlaying"));
        }
    }

    [Fact]
    public void PlaneMovesItsTileAheadWhenThePlayerLeavesIt()
    {
        using (var s = HostSession.Match(mode: "TimeAttack"))
        {
            // A rival leaving the tile does not move it. The player leaving it moves its parent
            // 512 forward.
            s.Run("hit PlaneProperty Enemy0 exit");
            Assert.Equal("(0.0, 0.0, 0.0)", s.Get("PlaneProperty.transform.parent.position"));
            s.Run("hit PlaneProperty CharacterManager.PlayerMovement exit");
            Assert.Equal("(512.0, 0.0, 0.0)", s.Get("PlaneProperty.transform.parent.position"));
        }
    }

    [Fact]
    public void BallChestSpriteAnimationShowsTheAskedSprite()
    {
        using (var s = new HostSession())
        {
            // SetSpriteTo 2 picks the third sheet, Open.
            s.Run("add Image Chest", "add BallChestSpriteAnimation Chest SpriteSheets=Closed,Opening,Open", "call BallChestSpriteAnimation.SetSpriteTo 2");
            Assert.Equal("Open", s.Get("BallChestSpriteAnimation.Image.sprite"));
        }
    }

    [Fact]
    public void CharacterShadowIsDrawnUnderTheRunningPlayerEachFrame()
    {
        using (var s = HostSession.Match())
        {
            // One decal is drawn each frame, so 120 frames add 120. The last one sits at the
            // player's x, 0.01 below the ground, turned 270 degrees about x.
            var decals = s.Find<FastDecalsRenderer>();
            int drawn = decals.DecalCount;
            s.Run("frames 120");
            Assert.Equal(drawn + 120, decals.DecalCount);
            Assert.Equal(s.Get("CharacterManager.PlayerMovement.transform.position.x"), s.Get("FastDecalsRenderer.LastPosition.x"));
            Assert.Equal("(270.0, -0.0, 0.0) -0.01", s.Get("FastDecalsRenderer.LastRotation.eulerAngles") + " " + s.Get("FastDecalsRenderer.LastPosition.y"));
            s.AssertNoExceptions();
        }
    }

    private static string Active(HostSession s)
    {
        // Reads the three switch cameras' activeSelf values in order.
        return string.Join(" ", Enumerable.Range(0, 3).Select(i => s.Get("CameraSwitch.objects." + i + ".activeSelf")));
    }

    private static void AssertNoErrors(HostSession s, int start)
    {
        // Besides exceptions, this also fails on messages about a missing receiver.
        Assert.DoesNotContain(s.Log.Skip(start), l => l.Contains("Exception") || l.Contains("has no receiver"));
    }
}
