/*
 * Caches each collider's renderer bounds the first time they are asked for, so later calls skip
 * GetComponent. Entries stay until Clear is called, so the cached bounds are the values read when
 * the entry was added.
 */
using System.Collections.Generic;
using IxdaRen.SwiftShadows.Internal;
using UnityEngine;

namespace IxdaRen.SwiftShadows {
    public class ColliderToRendererBoundsCache {
        private readonly ExposedDictionary<Collider, Bounds> _map = new ExposedDictionary<Collider, Bounds>(new ColliderEqualityComparer());

        /// <summary>
        /// Returns false and stores nothing when the collider has no Renderer, so each later call
        /// repeats the component lookup for that collider.
        /// </summary>
        public bool GetRendererBoundsFromCollider(Collider collider, out Bounds bounds) {
            if (!_map.TryGetValue(collider, out bounds)) {
                Renderer colliderRenderer = collider.GetComponent<Renderer>();
                if (colliderRenderer == null)
                    return false;

                bounds = colliderRenderer.bounds;
                _map.Add(collider, bounds);
            }

            return true;
        }

        public void Clear() {
            _map.Clear();
        }

        private sealed class ColliderEqualityComparer : IEqualityComparer<Collider> {
            public bool Equals(Collider x, Collider y) {
                return true;
            }

            public int GetHashCode(Collider obj) {
                return obj.GetInstanceID();
            }
        }
    }
}
