/*
 * Scene singleton that places collectibles on configured spawnpoints and keeps the live pooled
 * objects in step with the player's saved collectible records. Initialize rebuilds one object per
 * saved record and then stores the player. From then on, Update spawns new collectibles whenever
 * the record's next spawn time has passed and pushes that time forward by a random number of
 * seconds from timeRange. Spawning first offers the record to the player and instantiates a model
 * only if the player accepts it. Clear and RemoveCollectible return objects to the pool, and
 * Shutdown also forgets the player, so Update stops spawning.
 */
namespace HorseHotel.GameLogic.World
{
    using UnityEngine;

    using System.Collections.Generic;
    using System;

    using elbeRo.Attributes;
    using elbeRo.General;
    using elbeRo.AssetVerifier.Attributes;
    using elbeRo.Extensions;
    using elbeRo.Pooling;
    using elbeRo.Singleton;

    using HorseHotel.GameLogic.Items;
    using HorseHotel.GameLogic.Player;
    using HorseHotel.GameLogic.World.Buildings;
    using HorseHotel.GameLogic.World.Buildings.Stable;

    [AddComponentMenu("HorseHotel/GameLogic/World/CollectiblesManager")]
    public sealed class CollectiblesManager : WeakMonoBehaviourSingleton<CollectiblesManager>
    {
        /// <summary>
        /// Each spawnpoint's Guid is compared with record ids, both to match saved collectibles and
        /// to find free spots.
        /// </summary>
        [SerializeField]
        [VerifyContiguous]
        private Spawnpoint[] spawnpoints;

        /// <summary>
        /// Seconds between spawns, drawn anew for each spawn from this range; the inspector limits
        /// it to 0 to 600.
        /// </summary>
        [SerializeField]
        [MinMaxRange( 0.0f, 600.0f )]
        private MinMaxFloat timeRange = new MinMaxFloat( 30.0f, 60.0f );

        /// <summary>
        /// Live objects in spawn order; RemoveCollectible matches them to records by reference.
        /// </summary>
        private List<Collectible> collectibleInstances = new List<Collectible>();
        /// <summary>
        /// Scratch list that GetRandomFreeSpawnpoint clears and refills on each call instead of
        /// allocating a new one.
        /// </summary>
        private List<Spawnpoint> randomSpawnpoints = new List<Spawnpoint>();

        /// <summary>
        /// Null until Initialize finishes and again after Shutdown; Update does nothing while it is
        /// null.
        /// </summary>
        private IPlayer currentPlayer;

        // -----------------------------------
        // Properties
        // -----------------------------------
        public Spawnpoint[] Spawnpoints
        {
            get
            {
                return spawnpoints;
            }
        }

        // -----------------------------------------------------
        // Events
        // -----------------------------------------------------    
        private void Update()
        {   
            // WORKAROUND: force spawn collectible
            if ( currentPlayer != null )
            {
                // The outer check skips the loop entirely when the player has no room for another
                // collectible.
                if ( currentPlayer.Record && currentPlayer.Record.CanAddCollectible )
                {
                    // Catches up on missed spawns. For example, if NextCollectibleSpawn is 100 s
                    // in the past and each draw is 40 s, spawns happen at -100, -60 and -20. That
                    // makes three spawns in one frame, and the time ends 20 s in the future.
                    while ( currentPlayer.Record.NextCollectibleSpawn < DateTime.Now  )
                    {
                        if ( currentPlayer.Record.CanAddCollectible )
                        {
                            // The return value is ignored, so a spawn that finds no free
                            // spawnpoint still advances the timer.
                            SpawnRandomCollectible ( currentPlayer, false );
                            currentPlayer.Record.NextCollectibleSpawn += TimeSpan.FromSeconds ( timeRange.RandomRange () );
                        }
                        else
                        {
                            // Once the player is full, the next attempt is scheduled from now
                            // rather than from the old time, and the catch-up loop ends.
                            currentPlayer.Record.NextCollectibleSpawn = DateTime.Now + TimeSpan.FromSeconds ( timeRange.RandomRange () );
                            break;
                        }
                    }
                }
            }
        }

        // -----------------------------------
        // Initialisation
        // -----------------------------------
        public static void Initialize( IPlayer player )
        {
            // Only rebuilds objects; the records already belong to the player, so nothing is added
            // to them here.
            for ( int i = 0; i < player.Record.Collectibles.Count; i++ )
            {
                var collectible = player.Record.Collectibles[i];
                Spawnpoint spawnpoint;

                // A record that matches a spawnpoint Guid uses that spawnpoint's current pose, so
                // moving the spawnpoint in the scene also moves its saved collectible. Other
                // records fall back to their stored pose.
                if ( Instance.TryGetSpawnpoint( collectible.SpawnpointSettingsId, out spawnpoint ) )
                {
                    SpawnCollectible ( spawnpoint, collectible );
                }
                else
                {
                    SpawnCollectible ( collectible.Position, collectible.Rotation, collectible );
                }
            }

            // Setting the player enables the spawn loop in Update.
            Instance.currentPlayer = player;
        }

        public static void Clear()
        {
            if ( Instance != null )
            {
                // Removes entries from the front until the list is empty; the records stay with
                // the player, and only the objects go back to the pool.
                while ( Instance.collectibleInstances.Count > 0 )
                {
                    var instance = Instance.collectibleInstances[0];
                    GameObjectPool.ReturnToPool ( instance.cachedGameObject );
                    Instance.collectibleInstances.RemoveAt ( 0 );
                }
            }
        }

        public static void Shutdown()
        {
            Clear();
            // Dropping the player stops Update from spawning anything further.
            Instance.currentPlayer = null;
        }

        // -----------------------------------
        // Spawning/Destroying Instances
        // -----------------------------------
        public bool SpawnRandomCollectible( IPlayer player, bool autoCollect )
        {
            // Returns false when every spawnpoint already holds one of the player's collectibles.
            var spawnpoint = GetRandomFreeSpawnpoint( player );

            if ( spawnpoint != null )
            {
                // The item is a random pick from the game settings.
                return SpawnCollectible( player, spawnpoint, GameSettings.GetRandomItem(), autoCollect );
            }

            return false;
        }

        public static bool SpawnCollectible( IPlayer player, Vector3 position, Quaternion rotation, ItemSettings item, bool autoCollect )
        {
            // Spawn it
            ItemRecord itemRecord = new ItemRecord( item );

            var record = new CollectibleRecord( position, rotation, itemRecord, autoCollect );

            // The player decides whether to accept the record. If it is refused, nothing is
            // spawned and false is returned.
            if ( player.AddCollectible( record ) )
            {
                SpawnCollectible ( position, rotation, record );
                return true;
            }

            return false;
        }

        private static bool SpawnCollectible( IPlayer player, Spawnpoint spawnpoint, ItemSettings item, bool autoCollect )
        {
            // Spawn it
            ItemRecord itemRecord = new ItemRecord( item );

            var record = new CollectibleRecord( spawnpoint, itemRecord, autoCollect );

            if ( player.AddCollectible( record ) )
            {
                SpawnCollectible ( spawnpoint, record );
                return true;
            }

            return false;
        }

        private static void SpawnCollectible( Spawnpoint spawnpoint, CollectibleRecord collectibleRecord )
        {
            SpawnCollectible ( spawnpoint.position, spawnpoint.rotation, collectibleRecord );
        }

        private static void SpawnCollectible( Vector3 position, Quaternion rotation, CollectibleRecord collectibleRecord )
        {
            var itemRecord = collectibleRecord.ItemRecord;
            // An item whose settings have no ModelComponent gets no scene object, although the
            // player keeps its record and the callers still return true.
            var modelComponent = itemRecord.ItemSettings.GetComponent<ModelComponent>();

            if ( modelComponent )
            {
                // The pooled object is created unparented at the given pose. Its model prefab must
                // carry a Collectible component, because the next lines use that component without
                // a check.
                var go = GameObjectPool.Instantiate( modelComponent.Model, null, position, rotation );
                var collectibleInstance = go.GetComponent<Collectible>();
                Instance.collectibleInstances.Add( collectibleInstance );
                collectibleInstance.UpdateData( collectibleRecord );
            }
        }

        public bool RemoveCollectible( CollectibleRecord collectibleRecord )
        {
            // Searches from the end so that RemoveAt does not shift entries not yet visited; only
            // the first match by reference is removed.
            for ( int i = collectibleInstances.Count - 1; i >= 0; --i )
            {
                var collectible = collectibleInstances[i];

                if ( object.ReferenceEquals( collectible.CollectibleRecord, collectibleRecord ) )
                {
                    collectibleInstances.RemoveAt ( i );
                    // The entry is removed from the list before it is pooled, and the player's
                    // record is left untouched.
                    GameObjectPool.ReturnToPool ( collectible.cachedGameObject );
                    return true;
                }
            }

            return false;
        }

        // ---------------------------------
        // Helper
        // ---------------------------------
        public bool TryGetSpawnpoint( string spawnpointGuid, out Spawnpoint spawnpoint )
        {
            // Linear scan that returns the first spawnpoint whose Guid equals the given id; the
            // out value stays null when nothing matches.
            spawnpoint = null;

            for ( int i = 0; i < spawnpoints.Length; ++i )
            {
                if ( spawnpoints [i].Guid == spawnpointGuid )
                {
                    spawnpoint = spawnpoints [i];
                    return true;
                }
            }

            return false;
        }

        public Spawnpoint GetRandomFreeSpawnpoint( IPlayer player )
        {
            // A spawnpoint counts as free when the player's record holds no collectible under its
            // Guid.
            randomSpawnpoints.Clear();

            for ( int i = 0; i < spawnpoints.Length; ++i )
            {
                CollectibleRecord collectible;

                if ( !player.Record.TryGetCollectible ( spawnpoints[i].Guid, out collectible ) )
                {
                    randomSpawnpoints.Add ( spawnpoints[i] );
                }
            }  

            if ( randomSpawnpoints.Count > 0 )
            {
                // Random pick, through the RandomElement extension, from the free spawnpoints
                // only.
                return randomSpawnpoints.RandomElement();
            }

            return null;
        }   
    }
}
