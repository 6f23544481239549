/*
 * Holds the inspector-set ranges, curves and gradient for a particle, together with the values
 * picked for one instance. The emitter copies its template with the copy constructor. Randomize
 * then picks lifetime, speed, scale and rotation rate from their ranges, SetDirection and
 * SetCreationTime fill in the rest, and the Particle reads the result every frame.
 */
using System;
using UnityEngine;

namespace UI.Effects
{
    [Serializable]
    internal sealed class ParticleDynamics
    {
        [SerializeField]
        internal float gravity;

        [SerializeField]
        internal Vector2 lifeTimeRange;
        internal float lifeTime;
        internal float creationTime;


        [Space(10), SerializeField]
        internal Vector2 speedRange;
        internal float speed;
        [SerializeField]
        internal AnimationCurve speedOverLifeTime;


        [Space(10), SerializeField]
        internal Vector2 scaleRange;
        internal float scale;
        [SerializeField]
        internal AnimationCurve scaleOverLifeTime;


        [Space(10), SerializeField]
        internal Vector2 rotationRateRange;
        internal float rotationRate;


        [Space(10), SerializeField]
        internal Gradient colorOverLifeTime;


        /// <summary>
        /// Not serialized and not copied by the copy constructor; each copy gets it from
        /// SetDirection.
        /// </summary>
        internal Vector3 direction;

        public ParticleDynamics()
        {
        }

        /// <summary>
        /// AnimationCurve and Gradient are reference types, so copies share the same curve and
        /// gradient objects with the template.
        /// </summary>
        public ParticleDynamics(ParticleDynamics particleDynamics)
        {
            gravity = particleDynamics.gravity;
            creationTime = particleDynamics.creationTime;

            lifeTimeRange = particleDynamics.lifeTimeRange;
            lifeTime = particleDynamics.lifeTime;
           
            speedRange = particleDynamics.speedRange;
            speed = particleDynamics.speed;
            speedOverLifeTime = particleDynamics.speedOverLifeTime;
            
            scaleRange = particleDynamics.scaleRange;
            scale = particleDynamics.scale;
            scaleOverLifeTime = particleDynamics.scaleOverLifeTime;
            
            rotationRateRange = particleDynamics.rotationRateRange;
            rotationRate = particleDynamics.rotationRate;

            colorOverLifeTime = particleDynamics.colorOverLifeTime;
        }

        internal void Randomize()
        {
            // Each range is read as (min, max); a lifeTimeRange of (1, 3) gives a lifetime between
            // 1 and 3 seconds.
            lifeTime = UnityEngine.Random.Range(lifeTimeRange.x, lifeTimeRange.y);

            speed = UnityEngine.Random.Range(speedRange.x, speedRange.y);

            scale = UnityEngine.Random.Range(scaleRange.x, scaleRange.y);

            rotationRate = UnityEngine.Random.Range(rotationRateRange.x, rotationRateRange.y);
        }

        internal void SetDirection(Vector3 direction) => this.direction = direction;

        /// <summary>
        /// Particle subtracts this from Time.time to get its age.
        /// </summary>
        internal void SetCreationTime() => creationTime = Time.time;
    }
}
