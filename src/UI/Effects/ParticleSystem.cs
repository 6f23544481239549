/*
 * Emits UI particles from this RectTransform in a fan of directions. Awake sets up the parent and,
 * when emitOnAwake is set without looping, fires one burst; with looping, Update calls Emit every
 * frame, and Emit lets a burst through only once per _loopEmissionDelay. Each burst creates
 * GameObjects carrying a randomized copy of the _particleDynamics template and a random texture,
 * until maxParticles live particles exist. Calling Emit from outside also sets emiting, which
 * starts the loop when _loop is on.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UI.Effects
{
    [DisallowMultipleComponent]
    [RequireComponent(typeof(RectTransform))]
    [AddComponentMenu("UI / Effects / Particle System")]
    internal sealed class ParticleSystem : MonoBehaviour
    {
        [SerializeField]
        private bool _useLocalSpace = true;

        [SerializeField]
        private bool _loop;
        [SerializeField]
        private float _loopEmissionDelay;
        private float _nextEmissionTime;

        [Space(10), SerializeField]
        private bool emitOnAwake = true;
        private bool emiting;


        [Range(0, FAN_MAX_ANGLE), SerializeField]
        private float _fanAngle;
        private const float FAN_MAX_ANGLE = 360;


        [SerializeField]
        private int _particlesPerEmission;
        [SerializeField]
        private int maxParticles;


        [Space(10), SerializeField]
        private ParticleDynamics _particleDynamics;


        [Space(10), SerializeField]
        private Texture2D[] _textures;

        private List<Particle> _particles = new List<Particle>();
        /// <summary>
        /// Destroyed particles compare equal to null in Unity, so pruning them here makes the count
        /// reflect only live particles.
        /// </summary>
        private int ParticleCount { get { _particles.RemoveAll(x => x == null); return _particles.Count; } }

        private RectTransform _rectTransform;
        private Transform _particleParent;

        private void OnDrawGizmosSelected() => DrawFanAngle();

        private void Awake() => Initialize();

        private void Update()
        {
            if (!emiting)
                return;

            if (_loop)
                Emit();
        }

        private void DrawFanAngle()
        {
            Matrix4x4 originalMatrix = Gizmos.matrix;
            // Drawing in local space and then restoring the previous matrix keeps other gizmos
            // unaffected; the two lines mark the fan's edges.
            Gizmos.matrix = transform.localToWorldMatrix;

            Gizmos.color = Color.yellow;
            Vector3 a = GetFanDirection(transform.forward, _fanAngle);
            Vector3 b = GetFanDirection(transform.forward, -_fanAngle);
            Gizmos.DrawLine(Vector3.zero, a * 200);
            Gizmos.DrawLine(Vector3.zero, b * 200);

            Gizmos.matrix = originalMatrix;
        }

        private void Initialize()
        {
            _rectTransform = gameObject.GetComponent<RectTransform>();

            DefineParent();

            emiting = emitOnAwake;

            if (!emiting)
                return;

            if (!_loop)
                Emit();
        }

        public void Emit()
        {
            if (_loop)
            {
                // With a 0.5 s delay, a burst at t=2 sets the next allowed time to 2.5, and calls
                // before then return without emitting.
                if (Time.time < _nextEmissionTime)
                    return;

                _nextEmissionTime = Time.time + _loopEmissionDelay;
            }

            emiting = true;

            for (int i = 0; i < _particlesPerEmission; i++)
            {
                // Example: maxParticles 10 with 8 alive and 5 per emission creates 2 particles and
                // stops.
                if (ParticleCount >= maxParticles)
                    return;

                CreateParticle();
            }
        }

        private void DefineParent()
        {
            if(_useLocalSpace)
            {
                _particleParent = transform;
            }
            else
            {
                // Without local space, particles are parented to the enclosing Canvas, so they
                // stay where they were emitted instead of following the emitter.
                Canvas canvas = transform.GetComponentInParent<Canvas>();
                _particleParent = canvas.transform;
            }
        }

        private void CreateParticle()
        {
            GameObject particleObject = new GameObject();
            particleObject.name = "particle";

            particleObject.transform.SetParent(_particleParent);
            // The UI draws the first sibling first, so new particles render behind the other
            // children.
            particleObject.transform.SetAsFirstSibling();
            Particle particle = particleObject.AddComponent<Particle>();

            // The returned Vector3 is narrowed to Vector2 here, dropping its z component.
            Vector2 direction = GetRandomFanDirection(transform.forward, _fanAngle);
            ParticleDynamics particleDynamics = GetParticleDynamics(direction);
            particle.SetDynamics(particleDynamics);

            // The RectTransform exists only after SetDynamics has added it, so position and
            // rotation are copied from the emitter after that call.
            RectTransform particleRectTransform = particleObject.GetComponent<RectTransform>();
            particleRectTransform.rotation = transform.rotation;
            particleRectTransform.position = transform.position;

            Texture2D texture = RandomImage();
            particle.SetImage(texture);

            _particles.Add(particle);
        }

        /// <summary>
        /// Random.Range with ints excludes the upper bound, so every index in _textures can be
        /// chosen.
        /// </summary>
        private Texture2D RandomImage() => _textures[Random.Range(0, _textures.Length)];

        private ParticleDynamics GetParticleDynamics(Vector2 direction)
        {
            ParticleDynamics particleDynamics = new ParticleDynamics(_particleDynamics);
            particleDynamics.Randomize();
            particleDynamics.SetDirection(direction);
            particleDynamics.SetCreationTime();

            return particleDynamics;
        }

        private Vector3 GetRandomFanDirection(Vector3 forward, float angleRange)
        {
            // Both zero cases return straight up in the forward-facing frame, the same value
            // GetFanDirection gives for angle 0.
            if (angleRange == 0)
                return Quaternion.LookRotation(forward) * Vector3.up;

            float randomAngle = Random.Range(-angleRange, angleRange);
            if (randomAngle == 0)
                return Quaternion.LookRotation(forward) * Vector3.up;

            return GetFanDirection(forward, randomAngle);
        }

        private Vector3 GetFanDirection(Vector3 forward, float angle)
        {
            // Dividing by 360 and multiplying by PI yields half the angle in radians, so the fan's
            // total width equals _fanAngle: 90 becomes 0.25π, i.e. 45° either side, giving (0.707,
            // 0.707) before rotation.
            float angleRadian = angle / FAN_MAX_ANGLE;
            angleRadian *= Mathf.PI;
            float horizontal = Mathf.Sin(angleRadian);
            float vertical = Mathf.Cos(angleRadian);
            Vector3 direction = new Vector3(horizontal, vertical);

            direction = Quaternion.LookRotation(forward) * direction;

            return direction;
        }
    }
}
