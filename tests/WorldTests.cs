using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WorldTests
{
    [Fact]
    public void J26_PowerUpsGiveTimedInvincibilityAttackAndDefenceAndArePickedUp()
    {
        Scene.Fresh("Story6");
        Level level = Level.Load("Story6");
        var heroCollider = level.Hero.AddComponent<CapsuleCollider>();
        var invincible = Scene.Go("Invincible", null, typeof(ParticleSystem)).AddComponent<InvincibleScript>();
        var attack = Scene.Go("Attack", null, typeof(ParticleSystem)).AddComponent<IncreaseAttackScript>();
        var defence = Scene.Go("Defence", null, typeof(ParticleSystem)).AddComponent<IncreaseDefenceScript>();
        invincible.SendMessage("OnTriggerEnter", heroCollider);
        attack.SendMessage("OnTriggerEnter", heroCollider);
        defence.SendMessage("OnTriggerEnter", heroCollider);
        level.Info.PlayerLovit(70);
        Assert.Equal("90", level.Hud("ValoareViataCurentaText").text);
        Assert.Equal(50, level.Gc.increaseAttackValue);
        Assert.Equal(50, level.Gc.increaseDefenceValue);
        Assert.True(GameObject.Find("InvincibleSphere").activeSelf);
        Assert.True(((GameObject)level.Adapter.Get("invincibleOb")).activeSelf);
        Assert.Equal(3, level.Hero.transform.Find("SpheresAudio").GetComponent<AudioSource>().oneShots);
        EngineLoop.Step(0.02f);
        Assert.Null(invincible.GetComponent<ParticleSystem>());

        Scene.Frames(5.1f);
        Assert.True(invincible == null);
        level.Info.PlayerLovit(70);
        Assert.Equal("70", level.Hud("ValoareViataCurentaText").text);
        Scene.Frames(10f);
        Assert.Equal(0, level.Gc.increaseAttackValue);
        Assert.Equal(0, level.Gc.increaseDefenceValue);
        Assert.True(attack == null && defence == null);

        var powerUp = Scene.Go("Custom").AddComponent<CustomizablePowerUp>();
        powerUp.pickUpSound = AudioClip.Create("pickUp", 1);
        var take = Scene.Go("Take", powerUp.transform).AddComponent<TakeablePowerUp>();
        EngineLoop.Step(0.02f);
        take.SendMessage("OnTriggerEnter", heroCollider);
        Assert.Contains(powerUp, PowerUpManager.Instance.taken);
        Assert.Contains(powerUp.pickUpSound, AudioSource.clipsPlayedAtPoint);
        EngineLoop.Step(0.02f);
        Assert.True(powerUp == null);
    }

    [Fact]
    public void J27_TheChosenCameraIsSavedAndTheChaseCameraFollowsTheHero()
    {
        Scene.Fresh("Story6");
        Level level = Level.Load("Story6");
        var camera = Scene.Go("Main Camera", null, typeof(Camera));
        camera.tag = "MainCamera";
        var chase = camera.AddComponent<ChaseCamera>();
        var toggles = new[] { Scene.Add<Toggle>("C1"), Scene.Add<Toggle>("C2"), Scene.Add<Toggle>("C3") };
        var select = Build.Scene(() => Scene.Add<SelectCameraAdapter>("Cameras").Set("Cs", toggles));
        Assert.True(toggles[0].isOn);
        level.Hero.transform.position = new Vector3(10, 0, 0);
        EngineLoop.Step(0.02f);
        Assert.Equal(new Vector3(10, 3, -6), camera.transform.position);
        select.SelectC3();
        EngineLoop.Step(0.02f);
        Assert.Equal(new Vector3(10, 8, -12), camera.transform.position);
        Assert.True(Vector3.Angle(camera.transform.forward, level.Hero.transform.position - camera.transform.position) < 1f);

        Scene.Restart();
        Assert.Equal(3, Scene.NewGameController().selectedCamera);
        level = Level.Load("Story6");
        camera = Scene.Go("Main Camera", null, typeof(Camera));
        camera.tag = "MainCamera";
        camera.AddComponent<ChaseCamera>();
        camera.AddComponent<DistanceShow>();
        var billboard = Scene.Go("Billboard").AddComponent<CameraFacingBillboard>();
        var attach = Scene.Go("Attached").AddComponent<AttachCamera>();
        attach.target = level.Hero.transform;
        var smooth = Scene.Go("Smooth").AddComponent<UnityStandardAssets.Utility.SmoothFollow>().Set("target", level.Hero.transform);
        smooth.heightDamping = 50;
        var npc = Scene.Go("Npc").AddComponent<NorreNex.NPCChat.SmoothFollow>().Set("target", level.Hero.transform).Set("heightDamping", 50f);
        Scene.Frames(0.04f);
        Assert.Equal(new Vector3(0, 8, -12), camera.transform.position);
        Assert.Equal(20f, camera.GetComponent<Camera>().layerCullDistances[10]);
        Assert.True(Vector3.Angle(billboard.transform.forward, camera.transform.forward) < 1f);
        Assert.Equal(new Vector3(0, 5, -5), attach.transform.position);
        Assert.Equal(new Vector3(0, 2, -4), smooth.transform.position);
        Assert.Equal(new Vector3(0, 5, -10), npc.transform.position);

        var turn = Scene.Add<SwitchCam>("Switch");
        turn.TargetCamera = camera;
        turn.Newcam();
        Assert.Equal(90f, camera.transform.eulerAngles.y, 1);
    }

    [Fact]
    public void J28_TheJoystickMovesAndTurnsTheHero()
    {
        Scene.Fresh("Story6");
        var hero = Scene.Add<UserControlThirdPerson>("Hero");
        Assert.NotNull(hero.GetComponent<CharacterControllerThirdPerson>());
        Input.axes["Horizontal"] = 1;
        Scene.Frames(1f);
        Assert.Equal(5f, hero.transform.position.x, 1);
        Assert.Equal(90f, hero.transform.eulerAngles.y, 1);

        var camera = Scene.Go("Main Camera", null, typeof(Camera));
        camera.tag = "MainCamera";
        camera.transform.rotation = Quaternion.Euler(30, 90, 0);
        var second = Scene.Add<UserControlThirdPerson>("Hero2");
        Input.axes["Horizontal"] = 0;
        Input.axes["Vertical"] = 1;
        Scene.Frames(1f);
        Assert.Equal(5f, second.transform.position.x, 1);
        Assert.Equal(0f, second.transform.position.y, 3);
    }
}
