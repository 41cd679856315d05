/*
 * xUnit facts drive the game through the base class's Walk, Do and Down helpers, then check the
 * shared PlayerVariables and Loop.scene state. Each test sets player fields first, so its
 * assertions compare against those values.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules and refusals the jobs rest on.
/// </summary>
public class Rules : Game {
    [Fact]
    public void StandsRefuseTooLittleMoney() {
        PlayerVariables.money = 5;
        Walk(-4, 0);
        Do("click -4 0");
        Assert.Equal((5, false, 0), (PlayerVariables.money, PlayerVariables.locked, PlayerVariables.Weapon));
        // At 4 money, holding f at the stand at 4 0 must leave money and potions unchanged and the
        // pickup in place.
        PlayerVariables.money = 4;
        Walk(4, 0);
        Do("hold f 1");
        Assert.Equal((4, 0), (PlayerVariables.money, PlayerVariables.Potion));
        Assert.Single(All<PotionPickUp>());
    }

    [Fact]
    public void LockedWeaponShopShowsExAndSellsNothing() {
        PlayerVariables.locked = true;
        string view = Walk(-4, 0);
        Assert.Contains("shown: Ex", view);
        Assert.DoesNotContain("weapon price", view);
        Do("click -4 0");
        Assert.Equal(10, PlayerVariables.money);
    }

    [Fact]
    public void StageTwoWeaponDealsItsExpression() {
        PlayerVariables.Stage = 2;
        Play.Start();
        string view = Walk(-4, 0);
        // Skip(1) drops the whole-match group, leaving the five captured single digits in order.
        int[] v = Regex.Match(view, @"\((\d) \* (\d)\) \^ 2 \+ \((\d) \* (\d)\) \+ (\d)").Groups.Values.Skip(1).Select(g => int.Parse(g.Value)).ToArray();
        Do("click -4 0");
        // For example, (2 * 3) ^ 2 + (1 * 4) + 5 gives 36 + 4 + 5 = 45 damage.
        Assert.Equal((v[0] * v[1]) * (v[0] * v[1]) + v[2] * v[3] + v[4], PlayerVariables.currentDmg);
    }

    [Fact]
    public void DoorsOpenOnlyNearAndUseable() {
        Do("hold f 1");
        Assert.Equal("Hub", Loop.scene);
        Down();
        string view = Do("hold f 1");
        Assert.Equal("Dungeon", Loop.scene);
        Assert.DoesNotContain("door:", view);
    }

    [Fact]
    public void EnemyWandersNearHomeAndGivesUpBeyondWalkDis() {
        Down();
        GenEnemey e = All<GenEnemey>()[0];
        for (int i = 0; i < 30; i++) {
            Do("wait 10");
            // Over 30 waits of 10, the enemy must stay within 1.6 of its start.
            Assert.InRange(Vector2.Distance(e.transform.position, e.startPos), 0, 1.6f);
        }
        Walk(e.startPos.x, e.startPos.y);
        // After luring from home and moving 12 away, the long wait must return it near startPos.
        Walk(e.startPos.x + 12, e.startPos.y);
        Do("wait 300");
        Assert.InRange(Vector2.Distance(e.transform.position, e.startPos), 0, 1.6f);
    }
}
