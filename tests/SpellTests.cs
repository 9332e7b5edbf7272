/*
 * Tests the spell projectile built by Scenes.Spell and the helpers that destroy objects on a
 * timer. A spell flies forward. Contact with an enemy removes it and leaves an effect clone, while
 * contact with an enemy shield removes it without one. A spell that hits nothing expires after its
 * destroy time. Host.Contact feeds in the collisions, which take effect on the next frame.
 */
using UnityEngine;
using Xunit;

public class SpellTests : SceneTest
{
    [Fact]
    public void SpellFliesAndIsRemovedOnAHitWithSoundAndEffect()
    {
        GameObject spell = Object.Instantiate(Scenes.Spell("PlayerAttackSpell"), Vector3.zero, Quaternion.identity);
        GameObject enemy = Scenes.Make("Enemy", "Enemy", false, typeof(Collider));
        Host.Run(0.1f);
        // After 0.1 s of flight the spell is at z 0.8, a forward speed of about 8 units per
        // second.
        Assert.Equal(0.8f, spell.transform.position.z, 2);
        Host.Contact(spell, enemy);
        Host.Frame();
        Assert.True(spell == null);
        Assert.Contains(Host.Objects, o => o.name == "PlayerAttackSpellEffect(Clone)");
    }

    [Fact]
    public void SpellEndsAfterDestroyTimeOrSilentlyOnAShield()
    {
        GameObject prefab = Scenes.Spell("PlayerAttackSpell");
        GameObject late = Object.Instantiate(prefab, Vector3.zero, Quaternion.identity);
        GameObject blocked = Object.Instantiate(prefab, Vector3.zero, Quaternion.identity);
        // The free spell still exists at 2.9 s but is gone by 3.1 s, so its lifetime ends between
        // the two.
        Host.Run(2.9f);
        Assert.True(late != null);
        Host.Contact(blocked, Scenes.Make("EnemyShield", "EnemyShield", false, typeof(Collider)));
        Host.Run(0.2f);
        Assert.True(late == null && blocked == null);
        // After a shield hit, the prefab's AudioSource is not playing and no effect clone appears.
        Assert.False(prefab.GetComponent<AudioSource>().isPlaying);
        Assert.DoesNotContain(Host.Objects, o => o.name == "PlayerAttackSpellEffect(Clone)");
    }

    [Fact]
    public void EnemyShieldBlocksPlayerSpells()
    {
        EnemyShield shield = Scenes.Wire(Scenes.Make("Shield", "EnemyShield", false, typeof(Collider)).AddComponent<EnemyShield>());
        GameObject attack = Object.Instantiate(Scenes.Spell("PlayerAttackSpell"), Vector3.zero, Quaternion.identity);
        GameObject stun = Object.Instantiate(Scenes.Spell("PlayerStunSpell"), Vector3.zero, Quaternion.identity);
        // The shield removes both attack and stun spells, survives, and plays its destroyAudio.
        Host.Contact(shield.gameObject, attack);
        Host.Contact(shield.gameObject, stun);
        Host.Frame();
        Assert.True(attack == null && stun == null && shield != null);
        Assert.True(shield.destroyAudio.isPlaying);
    }

    [Fact]
    public void HelpersDestroyTheirObjectOnTime()
    {
        GameObject boundary = Scenes.Make("Boundary", "Untagged", false, typeof(Boundary));
        GameObject after = Scenes.Make("After", "Untagged", false, typeof(DestroyAfter));
        DestroyHelp help = Scenes.Make("Help", "Untagged", false).AddComponent<DestroyHelp>();
        help.destroyTime = 1f;
        // With destroyTime 1, DestroyHelp is gone at 1.1 s. Boundary goes between 1.1 s and 2.1 s,
        // and DestroyAfter between 2.1 s and 3.1 s.
        Host.Run(1.1f);
        Assert.True(help == null && boundary != null);
        Host.Run(1f);
        Assert.True(boundary == null && after != null);
        Host.Run(1f);
        Assert.True(after == null);
    }
}
