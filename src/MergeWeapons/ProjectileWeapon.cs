/*
 * Fires a pooled projectile and reports the hit and completion through the caller's callbacks.
 * AttackTarget's closures share three flags, so onComplete runs once only after both the clip's
 * end and the projectile's arrival, whichever comes last. FlyProjectile is the coroutine that
 * moves the projectile and calls back on arrival. SetProjectileSpawnPool must run before the first
 * attack fires.
 */
using System;
using System.Collections;
using PathologicalGames;
using UnityEngine;

namespace MergeWeapons
{
    /// <summary>
    /// Strikes from range: on the attack clip's hit event a projectile from the spawn pool flies to the
    /// target and the hit lands when it arrives; the attack completes once the clip has ended and the
    /// hit has landed.
    /// </summary>
    public class ProjectileWeapon : BaseWeapon
    {
        public GameObject projectilePrefab;

        public Transform firePoint;

        public float projectileSpeed = 10f;

        private SpawnPool _projectileSpawnPool;

        public void SetProjectileSpawnPool(SpawnPool spawnPool)
        {
            _projectileSpawnPool = spawnPool;
        }

        public override void AttackTarget(Transform targetTransform, Action<Vector3> onHit, Action onComplete)
        {
            bool fired = false, landed = false, animEnded = false;
            Action land = () =>
            {
                landed = true;
                onHit(targetTransform.position);
                // Completes here only if the clip already ended; otherwise the end handler
                // completes on seeing landed.
                if (animEnded) onComplete();
            };
            Action fire = () =>
            {
                if (fired) return;
                fired = true;
                StartCoroutine(FlyProjectile(targetTransform, land));
            };
            characterBase.PlayAnimAttack(fire, () =>
            {
                if (animEnded) return;
                animEnded = true;
                // A clip ending without a hit event still fires, so the attack can complete.
                fire();
                if (landed) onComplete();
            });
        }

        private IEnumerator FlyProjectile(Transform targetTransform, Action onArrive)
        {
            // Without a fire point, the projectile starts at the weapon's own position.
            Vector3 start = (firePoint != null ? firePoint : transform).position;
            Transform projectile = _projectileSpawnPool.Spawn(projectilePrefab, start, Quaternion.identity);
            // The target position is read again each frame, so a moving target is chased until
            // within 0.1 units.
            while (Vector3.Distance(projectile.position, targetTransform.position) > 0.1f)
            {
                projectile.position = Vector3.MoveTowards(projectile.position, targetTransform.position, projectileSpeed * Time.deltaTime);
                yield return null;
            }
            _projectileSpawnPool.Despawn(projectile);
            VFXManager.Instance.PlayHitEfx(targetTransform);
            onArrive();
        }
    }
}
