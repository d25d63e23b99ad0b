/*
 * Lays out a jumping course each time the state is entered and publishes the spawned obstacles
 * through resultSpawnedObstacles. OnStateEnter resets the shared cursor nextObstaclePosition, the
 * direction and the list. SpawnObstacles then repeatedly calls RollObstacle, which uses
 * FillObstacleSpace to place a run of one to three obstacles followed by one or two empty slots.
 * Once the cursor is past the end, the last obstacle is snapped to endPoint or an extra one is
 * spawned there.
 */
using System.Collections.Generic;

using elbeRo.Attributes;
using elbeRo.Pooling;
using elbeRo.Singleton;
using elbeRo.StateMachine.Parameters;

using HorseHotel.GameLogic.World.Buildings;

using UnityEngine;

namespace HorseHotel.GameLogic.Shared.StateMachine.Actions.MinigameJumping {
    [AddComponentMenu("HorseHotel/Shared/MinigameJumping/Spawn Jumping Obstacles")]
    public sealed class SpawnJumpingObstacles : AbstractSharedAction {
        #region Fields
        [SerializeField]
        private Vector3Parameter startPoint;
        [SerializeField]
        private Vector3Parameter endPoint;
        [SerializeField]
        private FloatParameter doubleObstacleChance;
        [SerializeField]
        private FloatParameter tripleObstacleChance;
        [SerializeField]
        private FloatParameter doubleDistanceChance;
        /// <summary>
        /// Length of one slot along the course; the real step is this value clamped between 1 and
        /// the course length, so a 3-unit course steps by 3.
        /// </summary>
        [SerializeField]
        private float spacePerObstacle = 5;
        [SerializeField]
        private List<GameObject> obstaclePrefabs;
        [SerializeField]
        private InstanceParameter resultSpawnedObstacles;

        private Vector3 nextObstaclePosition;
        private Vector3 direction;
        private List<JumpingObstacle> spawnedObstacles;
        #endregion

        #region Methods
        public override void OnStateEnter() {
            base.OnStateEnter();
            nextObstaclePosition = startPoint.Value;
            spawnedObstacles = new List<JumpingObstacle>();
            // Kept unnormalised because FillObstacleSpace needs both its direction and its length.
            direction = (endPoint.Value - startPoint.Value);
            SpawnObstacles();
            resultSpawnedObstacles.Value = spawnedObstacles;
        }

        void SpawnObstacles() {
            // Compares the squared distance of the position from startPoint against the squared
            // course length.
            while ((nextObstaclePosition - startPoint.Value).sqrMagnitude <= (endPoint.Value - startPoint.Value).sqrMagnitude) {
                RollObstacle();
            }
            MoveOrSpawnLastObstacle();
        }

        void MoveOrSpawnLastObstacle() {
            // The list is never empty here: the loop condition holds on the first pass, since the
            // cursor starts at startPoint, and each RollObstacle call spawns at least one
            // obstacle.
            JumpingObstacle lastObstacle = spawnedObstacles[spawnedObstacles.Count - 1];
            // Example with spacePerObstacle 5 and endPoint 20 units from the start: a last
            // obstacle at 18 is 2 away and is moved onto endPoint; one at 10 is 10 away, so a new
            // obstacle is spawned at endPoint.
            if (Vector3.Distance(lastObstacle.cachedTransform.position, endPoint) > spacePerObstacle) {
                nextObstaclePosition = endPoint;
                spawnedObstacles.Add(SpawnObstacle());
                Debug.Log("Spawned new last obstacle " + Vector3.Distance(lastObstacle.cachedTransform.position, endPoint));
            } else {
                Debug.Log("Moved last obstacle to finish line from " + lastObstacle.cachedTransform.position + " to " + endPoint);
                lastObstacle.cachedTransform.position = endPoint;
            }
        }

        void RollObstacle() {
            float rng = Random.value;

            // The chances are cumulative. With triple 0.1 and double 0.3, a roll of 0.05 gives
            // three obstacles, 0.25 gives two, and 0.6 gives one.
            if (rng <= tripleObstacleChance) {
                FillObstacleSpace(true, 3);
            } else if (rng <= ((float)tripleObstacleChance + (float)doubleObstacleChance)) {
                FillObstacleSpace(true, 2);
            } else {
                FillObstacleSpace(true, 1);
            }

            float distance = Random.value;
            if(distance <= doubleDistanceChance) {
                FillObstacleSpace(false, 2);
            } else {
                FillObstacleSpace(false, 1);
            }
        }

        void FillObstacleSpace(bool isObstacle, int spaces) {
            for (int i = 0; i < spaces; i++) {
                if (isObstacle) {
                    spawnedObstacles.Add(SpawnObstacle());
                }
                // The cursor advances after every slot, whether it is an obstacle or a gap.
                // Obstacles inside a run are not checked against the end, so they can lie beyond
                // endPoint.
                nextObstaclePosition += direction.normalized * Mathf.Clamp(spacePerObstacle, 1f, direction.magnitude);
            }
        }

        JumpingObstacle SpawnObstacle() {
            GameObject prefab = obstaclePrefabs[Random.Range(0, obstaclePrefabs.Count)];
            GameObject instance = GameObjectPool.Instantiate(prefab, JumpingGround.Instance.ParentTransform, nextObstaclePosition, Quaternion.Euler(0, 180, 0));
            return instance.GetComponent<JumpingObstacle>();
        }
        #endregion
    }
}
