/*
 * Animates one UI particle. SetDynamics adds the RectTransform and RawImage, schedules the
 * object's destruction after lifeTime seconds and applies the first frame. Each Update then moves,
 * scales, recolors and spins the particle from its ParticleDynamics. SetDynamics must run before
 * the first Update, since UpdateDynamics reads the fields it sets.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UI.Effects
{
    [AddComponentMenu("")]
    internal sealed class Particle : MonoBehaviour
    {
        private RawImage _rawImage;


        private ParticleDynamics _particleDynamics;
        private float _gravity;


        private RectTransform _rectTransform;

        private void Update() => UpdateDynamics();

        internal void SetImage(Texture2D texture2D) => _rawImage.texture = texture2D;

        internal void SetDynamics(ParticleDynamics particleDynamics)
        {
            _particleDynamics = particleDynamics;

            _rectTransform = gameObject.AddComponent<RectTransform>();
            _rectTransform.anchoredPosition = Vector2.zero;
            _rectTransform.pivot = Vector2.one * 0.5f;

            _rawImage = gameObject.AddComponent<RawImage>();
            _rawImage.raycastTarget = false;

            Destroy(gameObject, _particleDynamics.lifeTime);

            UpdateDynamics();
        }

        private void UpdateDynamics()
        {
            float elapsedTime = Time.time - _particleDynamics.creationTime;
            // Normalized age, 0 at creation and 1 at destruction; with lifeTime 2 and 0.5 s
            // elapsed it is 0.25, the point at which each curve and the gradient are sampled.
            float scale = elapsedTime / _particleDynamics.lifeTime;

            UpdatePosition(scale);
            UpdateScale(scale);
            UpdateColor(scale);
            UpdateRotation();
        }

        private void UpdatePosition(float scale)
        {
            // _gravity grows by the configured amount every frame, not per second, so the fall
            // speed rises with each frame.
            _gravity += _particleDynamics.gravity;
            Vector3 gravity = -Vector3.up * _gravity;

            Vector3 movement = _particleDynamics.direction * _particleDynamics.speed * _particleDynamics.speedOverLifeTime.Evaluate(scale);
            _rectTransform.anchoredPosition3D += movement * Time.deltaTime;
            // Directed movement is applied in anchored, parent-relative space, while the fall is
            // applied to the world position.
            _rectTransform.position += gravity * Time.deltaTime;
        }

        private void UpdateScale(float scale)
        {
            _rectTransform.localScale = Vector3.one * (_particleDynamics.scale * _particleDynamics.scaleOverLifeTime.Evaluate(scale));
        }

        private void UpdateRotation()
        {
            _rectTransform.Rotate(transform.forward, _particleDynamics.rotationRate * Time.deltaTime);
        }

        private void UpdateColor(float scale) => _rawImage.color = _particleDynamics.colorOverLifeTime.Evaluate(scale);
    }
}
