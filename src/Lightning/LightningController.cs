/*
 * Draws repeated lightning strikes from one source transform to every target, using a fixed pool
 * of LineRenderer bolts. Update waits out a random cooldown, then claims a free bolt for each
 * target with a random number of flashes. A repeating UpdateLineRenderers call rebuilds flagged
 * bolts into jagged paths and fades active ones toward black. A bolt that fades below its random
 * threshold is hidden, and if flashes remain it is rebuilt on the next tick. The public getters
 * and setters tune these values at runtime.
 */
using Assets.Scripts.Lightning.data;
using Assets.Scripts.Utility;

using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.Lightning
{
    public class LightningController : MonoBehaviour
    {
        /// <summary>
        /// Per-bolt state. Count is the number of flashes still to draw, IsRebuild asks the next
        /// renderer tick to regenerate the path, and IsActive marks the bolt as taken. RebuildCoeff
        /// is a random threshold between 0 and 1 that decides how far the tint fades before the
        /// bolt goes out.
        /// </summary>
        private class LightningBolt
        {
            public Transform BoltTransform;
            public Vector3 From, To;
            public int Count;
            public LineRenderer LineRenderer;
            public Vector2 Width;
            public Color Tint;
            public float RebuildCoeff;
            public bool IsRebuild;
            public bool IsActive;
        }

        [SerializeField]
        private GameObject _lightningBoltPrefab;

        [SerializeField]
        private Material _lightningBoltMaterial;

        [SerializeField]
        private Transform _from;

        [SerializeField]
        private List<Transform> _strikeTargets = new List<Transform>();

        /// <summary>
        /// Size of the pool. When every bolt is active, further strike requests are dropped.
        /// </summary>
        [SerializeField]
        private int _maxBoltsCount = 32;

        /// <summary>
        /// Number of flashes per strike. The int Random.Range excludes Max, so Min 1 and Max 1
        /// gives 1, while Min 1 and Max 3 gives 1 or 2.
        /// </summary>
        [SerializeField]
        private MinMaxPairInt _boltsOnTargetPair = new MinMaxPairInt{Min = 1, Max = 1};

        [SerializeField]
        private Color _lightningTintColor = new Color(0.5f, 0.75f, 1f);

        /// <summary>
        /// World distance per path point. Together with the clamp in BuildBolt, this gives each
        /// path between 3 and 32 points.
        /// </summary>
        [SerializeField]
        private float _stepLength = 1f;

        [SerializeField]
        private float _zigZagValue = 3f;

        [SerializeField]
        private float _segmentSpreadCoeff = 0.65f;

        /// <summary>
        /// Seconds between strikes, drawn fresh for each wait. With Min left at 0 and Max 0.5, each
        /// wait falls between 0 and 0.5 seconds.
        /// </summary>
        [SerializeField]
        private MinMaxPairFloat _strikeCooldownPair = new MinMaxPairFloat{Max = 0.5f};

        /// <summary>
        /// Read once in Start to set up the repeating call, so changing it afterwards has no
        /// effect.
        /// </summary>
        [SerializeField]
        private float _rendererUpdateInterval = 0.02f;

        private float _strikeCooldown;
        private float _strikeElapsedTime;

        private float _updateCooldown;
        private float _updateElapsedTime;

        private LightningBolt[] _bolts;

        /// <summary>
        /// Scratch buffer that BuildBolt reallocates for each path it builds.
        /// </summary>
        private Vector3[] _segments;

        private int _segmentCount;

        private void Awake()
        {
            RefreshStrikeCooldown();
            CreateLightningPool();

            if (_from == null)
                Debug.LogError("From target is not assigned");
        }

        private void Start()
        {
            // Runs UpdateLineRenderers by name on a fixed interval that is independent of the
            // frame rate, starting immediately.
            InvokeRepeating("UpdateLineRenderers", 0, _rendererUpdateInterval);
        }

        private void Update()
        {
            UpdateLightningStrikes();
        }

        private void UpdateLightningStrikes()
        {
            _strikeElapsedTime += Time.deltaTime;

            // When the cooldown expires, a new one is drawn and every target gets one bolt
            // request, even if earlier bolts to that target are still visible.
            if (_strikeElapsedTime >= _strikeCooldown)
            {
                RefreshStrikeCooldown();

                foreach(var targetTransform in _strikeTargets)
                    InitBolt(_from.position, targetTransform.position, UnityEngine.Random.Range(_boltsOnTargetPair.Min, _boltsOnTargetPair.Max));
            }
        }

        private void UpdateLineRenderers()
        {
            foreach (var bolt in _bolts)
            {
                // The rebuild check comes before the active check because a bolt that went dark
                // last tick with flashes left is inactive but flagged, and BuildBolt makes it
                // active again.
                if (bolt.IsRebuild) BuildBolt(bolt);

                if (!bolt.IsActive)
                {
                    continue;
                }

                // Each tick moves the tint toward black by the fraction 6 × Time.deltaTime while
                // keeping the configured alpha. At 60 fps that is 10 percent per tick.
                bolt.Tint = Color.Lerp(bolt.Tint, Color.black.WithA(_lightningTintColor.a), 6f * Time.deltaTime);
                // Reading LineRenderer.material gives this renderer its own material instance, so
                // each bolt's tint is set separately.
                bolt.LineRenderer.material.SetColor("_TintColor", bolt.Tint);

                // Compares the rgb length with half of RebuildCoeff. Example: the default tint
                // (0.5, 0.75, 1) has a length of about 1.35, and with RebuildCoeff 0.4 the bolt
                // goes out once that length drops below 0.2.
                if (bolt.Tint.GetVector3().magnitude < bolt.RebuildCoeff / 2)
                {
                    // BuildBolt has already decremented Count. A bolt started with count 2
                    // therefore flashes twice before it is freed, and a count of 1 or 0 gives one
                    // flash.
                    if (bolt.Count > 0) bolt.IsRebuild = true;

                    bolt.IsActive = false;
                    bolt.LineRenderer.enabled = false;
                }
            }
        }

        /// <summary>
        /// Fills the pool slot by slot. The loop logs an error and stops at the first missing
        /// prefab, LineRenderer or material.
        /// </summary>
        private void CreateLightningPool()
        {
            // Bolts are parented to a new root object named after this controller, not to the
            // controller itself.
            var parent = new GameObject("Lightning bolts pool " + name).transform;
            _bolts = new LightningBolt[_maxBoltsCount];

            for (int id = 0; id < _maxBoltsCount; id++)
            {
                if (_lightningBoltPrefab == null)
                {
                    Debug.LogError("Lightning bolt prefab is not assigned");
                    break;
                }

                var go = (GameObject)Instantiate(_lightningBoltPrefab, Vector3.zero, Quaternion.identity);
                var bolt = new LightningBolt();

                bolt.BoltTransform = go.transform;
                bolt.BoltTransform.name = "bolt_" + id + "_" + name;
                bolt.BoltTransform.parent = parent;

                bolt.IsRebuild = false;
                bolt.IsActive = false;

                bolt.LineRenderer = bolt.BoltTransform.GetComponent<LineRenderer>();

                if (bolt.LineRenderer == null)
                {
                    Debug.LogError("Lightning bolt prefab doesn't contains LineRenderer");
                    break;
                }

                bolt.LineRenderer.enabled = false;

                if (_lightningBoltMaterial == null)
                {
                    Debug.LogError("Lightning bolt material is not assigned");
                    break;
                }

                bolt.LineRenderer.material = _lightningBoltMaterial;

                _bolts[id] = bolt;
            }
        }

        /// <summary>
        /// Claims the first inactive bolt, or drops the request if every bolt is active. The path
        /// itself is built on the next renderer tick.
        /// </summary>
        private void InitBolt(Vector3 vFrom, Vector3 vTo, int count)
        {
            foreach (var bolt in _bolts)
            {
                if (!bolt.IsActive)
                {
                    bolt.From = vFrom;
                    bolt.To = vTo;
                    bolt.Count = count;
                    bolt.IsActive = true;
                    bolt.IsRebuild = true;

                    break;
                }
            }
        }

        private void BuildBolt(LightningBolt bolt)
        {
            // Clearing the flag and decrementing Count first means each build uses up exactly one
            // flash.
            bolt.IsRebuild = false;
            bolt.Count--;

            // A random threshold makes each flash last a different time, and a larger value ends
            // the flash sooner.
            bolt.RebuildCoeff = UnityEngine.Random.value;

            // A random horizontal texture offset changes the bolt's look on each flash.
            bolt.LineRenderer.material.mainTextureOffset = new Vector2(UnityEngine.Random.value, 0);

            // Point count is distance / step + 1, clamped to 3..32 and then truncated. Example: a
            // distance of 10 with step 1 gives 11 points, while a distance of 0.5 gives 1.5, which
            // is raised to 3.
            _segmentCount = (int)Mathf.Clamp((Vector3.Distance(bolt.From, bolt.To) / _stepLength) + 1, 3, 32);
            _segments = new Vector3[_segmentCount];
            // The texture repeats once every four points, so it is not stretched on long bolts.
            bolt.LineRenderer.material.mainTextureScale = new Vector2(_segmentCount * 0.25f, 1f);

            GetBoltsPositions(_segments, bolt.From, bolt.To, _zigZagValue);

            bolt.LineRenderer.SetVertexCount(_segments.Length);

            for (int i = 0; i < _segments.Length; i++)
                bolt.LineRenderer.SetPosition(i, _segments[i]);

            bolt.Tint = _lightningTintColor;
            bolt.IsActive = true;
            bolt.LineRenderer.enabled = true;
        }

        /// <summary>
        /// Places evenly spaced points from start to end and shifts each interior point sideways.
        /// Each offset is a random disc point rotated by tRot, which turns the forward axis onto
        /// the path direction, so the offset lies across the path. The end points get no offset, so
        /// the bolt meets the source and target exactly.
        /// </summary>
        private void GetBoltsPositions(Vector3[] segments, Vector3 from, Vector3 to, float zigzag)
        {
            // s rises from 0 at the ends to 1 at the middle. With 5 points, c is 2.5 and s is 0.4,
            // 0.8 and 0.8 for the interior points i = 1..3.
            var c = (float)segments.Length / 2;
            var d = (to - from) / (segments.Length - 1);

            Vector3 v;
            Vector3 spread;

            Vector3 vSpread = Vector3.zero;
            segments[segments.Length - 1] = to;
            var tRot = Quaternion.FromToRotation(Vector3.forward, d);

            for (int i = 0; i < segments.Length; i++)
            {
                if (i == 0 || i == segments.Length - 1)
                {
                    v = Vector3.zero;
                }
                else
                {
                    var s = ((c - Mathf.Abs(c - i)) / c);
                    // Random jitter is 0.1 × min(path length, zigzag) times a point in the unit
                    // disc. With zigzag 3 on a 10-unit bolt, each jitter is under 0.3.
                    spread = UnityEngine.Random.insideUnitCircle * 0.1f * Mathf.Min((to - from).magnitude, zigzag);
                    // The previous offset is kept only as a direction, scaled by s and
                    // _segmentSpreadCoeff. This makes neighbouring points drift the same way, most
                    // strongly mid-bolt, instead of jittering independently.
                    vSpread = vSpread.normalized * s * _segmentSpreadCoeff;
                    spread += vSpread;
                    vSpread = spread;

                    v = tRot * spread;
                }

                segments[i] = from + (d * i) + v;
            }
        }

        private void RefreshStrikeCooldown()
        {
            _strikeElapsedTime = 0;
            _strikeCooldown = UnityEngine.Random.Range(_strikeCooldownPair.Min, _strikeCooldownPair.Max);
        }

        public void AddTarget(Transform targetTransform)
        {
            _strikeTargets.Add(targetTransform);
        }

        /// <summary>
        /// Ids at or above the target count are ignored.
        /// </summary>
        public void RemoveTarget(int id)
        {
            if (id < _strikeTargets.Count)
                _strikeTargets.RemoveAt(id);
        }

        public void RemoveTarget(Transform targetTransform)
        {
            // Removing a transform that is not in the list leaves it unchanged.
            if (_strikeTargets.Any())
                _strikeTargets.Remove(targetTransform);
        }

        /// <summary>
        /// Returns the live list, so any changes the caller makes alter the strike targets
        /// directly.
        /// </summary>
        public List<Transform> GetTargets()
        {
            return _strikeTargets;
        }


        /// <summary>
        /// Max is exclusive when drawn, so set max one above the largest flash count you want.
        /// </summary>
        public void SetBoltsOnTarget(int min, int max)
        {
            _boltsOnTargetPair.Min = min;
            _boltsOnTargetPair.Max = max;
        }

        public MinMaxPairInt GetBoltsOnTarget()
        {
            return _boltsOnTargetPair;
        }


        public Color GetColor()
        {
            return _lightningTintColor;
        }

        /// <summary>
        /// A new color applies to tints from the next bolt build onward. The fade's target alpha,
        /// however, follows the new color immediately, even for bolts that are already fading.
        /// </summary>
        public void SetColor(Color color)
        {
            _lightningTintColor = color;
        }


        public float GetBoltStepLenght()
        {
            return _stepLength;
        }

        /// <summary>
        /// Changes the point count only from the next build onward.
        /// </summary>
        public void SetBoltStepLenght(float newLenght)
        {
            _stepLength = newLenght;
        }


        public float GetZigZagValue()
        {
            return _zigZagValue;
        }

        public void SetZigZagValue(float newValue)
        {
            _zigZagValue = newValue;
        }

        public float GetSegmentSpreadCoeff()
        {
            return _segmentSpreadCoeff;
        }

        public void SetSegmentSpreadCoeff(float newValue)
        {
            _segmentSpreadCoeff = newValue;
        }


        public void SetStrikeCooldownPair(float min, float max)
        {
            _strikeCooldownPair.Min = min;
            _strikeCooldownPair.Max = max;
        }

        public MinMaxPairFloat GetStrikeCooldownPair()
        {
            return _strikeCooldownPair;
        }
    }
}
