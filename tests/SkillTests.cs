// Skills during battle: StartHeroTime for each skill id the code handles, and a skill ball
// picked up becomes an icon that starts its skill.
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class SkillTests
{
    static GameScene Battle()
    {
        // LoadSeen followed by StartLevel leaves the scene in a running battle, which every test
        // here starts from.
        var scene = GameScene.LoadSeen();
        scene.StartLevel();
        return scene;
    }

    static ShieldSkillItem Skill(int id)
    {
        return PlayerData.GetInstance().GetShieldSkillItemById(id);
    }

    [Theory]
    [InlineData(1001, "Skill_FireShield(Clone)", false)]
    [InlineData(1008, "Shield_ForceField(Clone)", false)]
    [InlineData(1016, "Skill_DisposableShield(Clone)", true)]
    public void Skill_ShowsItsEffectForItsTime(int id, string effect, bool replacesShield)
    {
        var scene = Battle();
        var skill = Skill(id);
        scene.controller.StartHeroTime(skill);
        Assert.NotNull(GameObject.Find(effect));
        Assert.Equal(!replacesShield, scene.controller.initialShieldObj.activeSelf);
        // Running 0.2 s past CurrentTime gives the skill time to end, so its effect is gone and
        // its Locktag is set.
        UnityHost.Run(skill.CurrentTime + 0.2f);
        Assert.Null(GameObject.Find(effect));
        Assert.True(scene.controller.initialShieldObj.activeSelf);
        Assert.True(skill.Locktag);
        scene.NoExceptions();
    }

    [Fact]
    public void MarkPointSkills_PlaceTheirNumberOfPieces()
    {
        var scene = Battle();
        scene.controller.StartHeroTime(Skill(1004));
        var ghosts = scene.controller.creatPoint;
        // Skill 1004 places two pieces under creatPoint, each with a shield under its "Sheilds"
        // child; skill 1012 places three.
        Assert.Equal(2, ghosts.transform.childCount);
        Assert.NotNull(ghosts.transform.GetChild(0).Find("Sheilds").GetChild(0));
        UnityHost.Run(Skill(1004).CurrentTime + 0.2f);
        // The creatPoint object is destroyed when the skill ends, so the check for 1012 reads the
        // field again.
        Assert.True(ghosts == null);

        scene.controller.StartHeroTime(Skill(1012));
        Assert.Equal(3, scene.controller.creatPoint.transform.childCount);
        scene.NoExceptions();
    }

    [Fact]
    public void UavOutbreak_LaunchesItsNumberOfUavs()
    {
        var scene = Battle();
        scene.controller.UAVOutbreak(3);
        UnityHost.Run(1f);
        Assert.Equal(3, GameScene.Children(scene.shipBattle.transform).Count(t => t.name == "UAVShoot(Clone)"));
        scene.NoExceptions();
    }

    [Fact]
    public void SkillBall_PickedUpBecomesAnIconThatStartsItsSkill()
    {
        var scene = Battle();
        scene.controller.CollectShieldEnergy(10);
        // CollectShieldEnergy(10) adds the ball as the last child of asteroids, and the ball
        // carries skill 1002.
        var ball = scene.asteroids.transform.GetChild(scene.asteroids.transform.childCount - 1);
        Assert.Equal(1002, ball.GetComponent<Done_skill_ball_destory>().skillItem.SkillId);
        UnityHost.Step(0.02f);
        // Sends the collision message straight to the ball, without physics, using the player
        // node; the pickup leaves one icon in SkillList.
        ball.SendMessage("OnCollisionEnter", new Collision(GameObject.Find("ShipBattle/Done_Player")));
        var icons = scene.battle.transform.Find("SkillList");
        Assert.Equal(1, icons.childCount);

        var rotation = scene.controller.initialShieldObj.GetComponent<Done_Rotation>();
        icons.GetChild(0).GetComponent<SkillBallClickController>().OnPointerClick(new PointerEventData());
        // The click applies skill 1002 at once, setting the rotation speed to SheildSpeed times
        // the table speed; the icon is removed only after the next Step.
        Assert.Equal(ConstantManager.SheildSpeed * scene.dataManager.battleskilllistsDictionary["1002"].speed, rotation.speed);
        UnityHost.Step(0.02f);
        Assert.Equal(0, icons.childCount);
        scene.NoExceptions();
    }
}
