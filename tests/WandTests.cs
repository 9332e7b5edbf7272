/*
 * Drives the player's WandController with simulated swipes, held keys, tilt and contacts from
 * enemy spells. The constructor builds a fresh wand for every test. Each test steps one frame
 * before its first swipe. Count() tallies clones by name to show which spells and swipe effects a
 * gesture produced.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WandTests : SceneTest
{
    private readonly WandController wand;

    public WandTests()
    {
        wand = Scenes.Wand();
    }

    private static int Count(string name)
    {
        return Host.Objects.Count(o => o.name == name + "(Clone)");
    }

    private static void Swipe(float x, float y)
    {
        // Every swipe starts at screen point (500, 800), and the offset sets its direction and
        // length.
        Scenes.Swipe(new Vector2(500f, 800f), new Vector2(500f + x, 800f + y));
    }

    private GameObject EnemySpell(string tag)
    {
        return Object.Instantiate(Scenes.Spell(tag), wand.transform.position, Quaternion.identity);
    }

    [Fact]
    public void SwipesCastAttackStunAndShield()
    {
        Host.Frame();
        // Up casts an attack with the fire-laser effect, right casts a stun and left raises the
        // shield. Each of these sets one Animator trigger, three in all, and the shield is down
        // again by 1.1 s.
        Swipe(0f, 400f);
        Assert.Equal(1, Count("PlayerAttackSpell"));
        Assert.Equal(1, Count("swipeEffectUpFireLaser"));
        Swipe(400f, 0f);
        Assert.Equal(1, Count("PlayerStunSpell"));
        Swipe(-400f, 0f);
        Assert.True(wand.shieldObject.activeSelf);
        Assert.Equal(3, wand.GetComponent<Animator>().triggers.Count);
        Host.Run(1.1f);
        Assert.False(wand.shieldObject.activeSelf);
    }

    [Fact]
    public void EachSpellWaitsForItsCooldown()
    {
        Host.Frame();
        Swipe(0f, 400f);
        // An immediate second up swipe is ignored, while one after 0.5 s casts again.
        Swipe(0f, 400f);
        Assert.Equal(1, Count("PlayerAttackSpell"));
        Host.Run(0.5f);
        Swipe(0f, 400f);
        Assert.Equal(2, Count("PlayerAttackSpell"));
        // Of a down-right swipe and a right swipe in quick succession, only one stun results.
        Swipe(300f, -300f);
        Swipe(400f, 0f);
        Assert.Equal(1, Count("PlayerStunSpell"));
    }

    [Fact]
    public void DiagonalSwipesFallBackUntilTheUpgradeIsBought()
    {
        Host.Frame();
        // Without upgrades, up-left raises the shield and up-right casts a stun. A down swipe and
        // a short 20-by-10 swipe cast no attack.
        Swipe(-300f, 300f);
        Assert.True(wand.shieldObject.activeSelf);
        Swipe(300f, 300f);
        Assert.Equal(1, Count("PlayerStunSpell"));
        Swipe(0f, -400f);
        Swipe(20f, 10f);
        Assert.Equal(0, Count("PlayerAttackSpell"));
    }

    [Fact]
    public void BoughtUpgradesCastFireIceAndPoison()
    {
        // With all three upgrades bought, the up-left, up-right and down swipes each cast an
        // attack with a distinct swipe effect. The 0.5 s waits cover the cooldown, and the shield
        // stays down.
        PlayerPrefs.SetInt("SwipeUpFireballNumber", 1);
        PlayerPrefs.SetInt("SwipeUpIceballNumber", 1);
        PlayerPrefs.SetInt("SwipeUpPosionballNumber", 1);
        Host.Frame();
        Swipe(-300f, 300f);
        Host.Run(0.5f);
        Swipe(300f, 300f);
        Host.Run(0.5f);
        Swipe(0f, -400f);
        Assert.Equal(3, Count("PlayerAttackSpell"));
        Assert.Equal(1, Count("swipeEffectUpFireball"));
        Assert.Equal(1, Count("swipeEffectUpIce"));
        Assert.Equal(1, Count("swipeEffectUpPosion"));
        Assert.False(wand.shieldObject.activeSelf);
    }

    [Fact]
    public void MovesInsideItsBoundsAndLosesHpToEnemySpells()
    {
        Host.Frame();
        // Holding d for 1 s ends at x 2, and full left tilt for 2 s ends at x -2.
        Input.heldKeys.Add("d");
        Host.Run(1f);
        Assert.Equal(2f, wand.transform.position.x, 3);
        Input.heldKeys.Clear();
        Input.acceleration = new Vector3(-1f, 0f, 0f);
        Host.Run(2f);
        Assert.Equal(-2f, wand.transform.position.x, 3);
        // An enemy attack spell costs one HP, from 5 to 4, swaps the first spell image for the
        // second, and is destroyed.
        GameObject spell = EnemySpell("EnemyAttackSpell");
        Host.Contact(wand.gameObject, spell);
        Host.Frame();
        Assert.Equal(4, wand.hpPlayer);
        Assert.False(wand.spellImage01.activeSelf);
        Assert.True(wand.spellImage02.activeSelf);
        Assert.True(spell == null);
    }

    [Fact]
    public void StunFreezesTheWandAndShakesTheCamera()
    {
        Transform cameraTransform = Camera.main.transform;
        cameraTransform.position = new Vector3(0f, 1f, -10f);
        Host.Frame();
        // An enemy stun costs one HP, keeps the wand at x 0 despite the held key, and moves the
        // camera off y 1. Within another 0.6 s the camera is back at y 1 and the wand moves again.
        Host.Contact(wand.gameObject, EnemySpell("EnemyStunSpell"));
        Input.heldKeys.Add("d");
        Host.Run(1f);
        Assert.Equal(0f, wand.transform.position.x);
        Assert.NotEqual(1f, cameraTransform.position.y);
        Assert.Equal(4, wand.hpPlayer);
        Host.Run(0.6f);
        Assert.Equal(1f, cameraTransform.position.y);
        Assert.True(wand.transform.position.x > 0f);
    }

    [Fact]
    public void ShieldFollowsTheWandAndBlocksEnemySpells()
    {
        Host.Frame();
        Swipe(-400f, 0f);
        Input.heldKeys.Add("d");
        Host.Run(0.2f);
        GameObject shield = wand.shieldObject;
        // The shield's x matches the wand's after 0.2 s of movement.
        Assert.Equal(wand.transform.position.x, shield.transform.position.x, 2);
        GameObject spell = EnemySpell("EnemyAttackSpell");
        // The spell hitting the shield is destroyed and the shield plays its sound, while HP stays
        // 5.
        Host.Contact(shield, spell);
        Host.Frame();
        Assert.True(spell == null);
        Assert.True(shield.GetComponent<ShieldScript>().destroyAudio.isPlaying);
        Assert.Equal(5, wand.hpPlayer);
    }
}
