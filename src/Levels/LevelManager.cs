/*
 * Runs a level for a singleton scene object: it can build a centred grid of floor tiles, creates
 * holder transforms for enemies and projectiles, and spawns each wave's packs in grid-based
 * formations. Control runs from Start to StartLevel, then SpawnNextWave, which spawns every pack
 * of the current wave and starts the _SpawnNextWave coroutine; that coroutine waits and calls
 * SpawnNextWave again until the index passes the last wave and the win check runs. enemyInstances
 * is the shared live-enemy list: SpawnPack adds to it, EnemyDestroyed and the coroutine remove
 * from it, and ResetLevel empties it. EndLevel freezes time scale and player input, and ResetLevel
 * restores both.
 */
using Game.Enemies.Types;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Levels
{
    public class LevelManager : MonoBehaviour
    {
        /// <summary>
        /// Set by the first instance to run Awake; any later instance destroys its own GameObject.
        /// </summary>
        public static LevelManager inst;


        // general level holder stuff
        public Transform levelHolder;

        [Header("Floor Generation")]
        public Transform floorHolder;
        public Transform floorTilePrefab;
        /// <summary>
        /// FloorTile components of the spawned tiles, filled by GenerateFloor and emptied by
        /// ClearFloor.
        /// </summary>
        public List<FloorTile> floorTiles = new List<FloorTile>();
        /// <summary>
        /// Tile counts along world x (floorSize.x) and world z (floorSize.y).
        /// </summary>
        public Vector2Int floorSize;
        public Vector2 floorTileSize;
        public float floorAnimationDistance = 5f;
        public float floorAnimationScale = 1f;
        public float floorAnimationSpeed = 1f;

        [Header("Level and Wave Management")]
        public Transform enemyHolder;
        public Transform projectileHolder;
        public List<Level> levels = new List<Level>();

        // level runtime vars
        public List<EnemyEntity> enemyInstances = new List<EnemyEntity>();
        public List<Transform> enemyProjectiles = new List<Transform>();
        /// <summary>
        /// -1 means no level has started, so the first StartLevel call with any index passes the
        /// already-started guard. It is also the index into levels for every wave lookup.
        /// </summary>
        public int currentLevel = -1;
        /// <summary>
        /// -1 so that the increment at the top of SpawnNextWave makes the first wave index 0.
        /// </summary>
        public int currentWave = -1;
        /// <summary>
        /// Used only when a level's waveDelay is exactly 0.
        /// </summary>
        public float defaultWaveDelay = 5f;

        private void Awake()
        {
            if (inst == null)
            {
                inst = this;
            }
            else if (inst != this)
            {
                // Destroys the whole GameObject, not just this component, and the return skips
                // anything after the check.
                Destroy(this.gameObject);
                return;
            }
        }

        /// <summary>
        /// currentLevel is still -1 here, so the chosen index always passes the guard in
        /// StartLevel.
        /// </summary>
        private void Start()
        {
            // The level scene starts the level chosen in the level selection menu.
            StartLevel(Game.SettingsManager.instance.levelIndex);
        }

        private void Update()
        {
        }

        public void GenerateFloor()
        {
            // Clears existing tiles first so a second call rebuilds the grid rather than stacking
            // a new one on top.
            if (floorTiles.Count > 0)
            {
                ClearFloor();
            }
            if (floorHolder == null)
            {
                if (levelHolder == null)
                {
                    // A new level holder makes any old enemy and projectile holders redundant, so
                    // they are destroyed here.
                    levelHolder = new GameObject("LevelHolder").transform;
                    levelHolder.position = Vector3.zero;
                    if (enemyHolder != null)
                        Destroy(enemyHolder.gameObject);
                    if (projectileHolder != null)
                        Destroy(projectileHolder.gameObject);
                }
                floorHolder = new GameObject("FloorHolder").transform;
                floorHolder.parent = levelHolder;
            }

            for (int i = 0; i < floorSize.x; i++)
            {
                for (int j = 0; j < floorSize.y; j++)
                {
                    Transform newTile = Instantiate(floorTilePrefab);
                    // Integer halving centres the grid. With floorSize.x 5 and floorTileSize.x 2,
                    // the x values are -4, -2, 0, 2, 4. With floorSize.x 4 they are -4, -2, 0, 2,
                    // one extra tile on the negative side.
                    newTile.transform.position = new Vector3((i - floorSize.x / 2) * floorTileSize.x, 0, (j - floorSize.y / 2) * floorTileSize.y);
                    newTile.parent = floorHolder;
                    newTile.localScale = new Vector3(floorTileSize.x, 1, floorTileSize.y);
                    // GetComponent yields null when the prefab has no FloorTile; ClearFloor skips
                    // such entries.
                    floorTiles.Add(newTile.GetComponent<FloorTile>());
                }
            }
        }

        /// <summary>
        /// Takes each entry off the front before destroying it, so the loop always ends.
        /// DestroyImmediate removes tiles at once rather than at frame end, so GenerateFloor can
        /// rebuild within the same call.
        /// </summary>
        public void ClearFloor()
        {
            while (floorTiles.Count > 0)
            {
                var floor = floorTiles[0];
                floorTiles.RemoveAt(0);
                if (floor != null)
                {
                    DestroyImmediate(floor.gameObject);
                }
            }
        }

        /// <summary>
        /// forceLevelStart restarts the level that is already current. Any other index starts fresh
        /// from wave 0.
        /// </summary>
        public void StartLevel(int levelID, bool forceLevelStart = false)
        {
            if (currentLevel == levelID && !forceLevelStart)
            {
                Debug.Log("Current level already started!");
                return;
            }
            Debug.Log("Starting level " + levelID);

            // reset order state to move enemies from idle
            StateManager.inst.Reset(Game.GameEntity.State.Order);

            currentLevel = levelID;
            // Reset to -1 so the SpawnNextWave call below starts at wave 0.
            currentWave = -1;
            if (levelHolder == null)
            {
                levelHolder = new GameObject("LevelHolder").transform;
                levelHolder.position = Vector3.zero;
                if (enemyHolder != null)
                    Destroy(enemyHolder.gameObject);
                if (projectileHolder != null)
                    Destroy(projectileHolder.gameObject);
            }
            if (enemyHolder == null)
            {
                enemyHolder = new GameObject("EnemyHolder").transform;
                enemyHolder.position = Vector3.zero;
                enemyHolder.parent = levelHolder;
            }
            if (projectileHolder == null)
            {
                projectileHolder = new GameObject("ProjectileHolder").transform;
                projectileHolder.position = Vector3.zero;
                projectileHolder.parent = levelHolder;
            }


            // Spawns wave 0 at once; later waves come from the coroutine chain.
            SpawnNextWave();
        }

        public void EndLevel(bool won)
        {
            Debug.Log("Level Ended! Won? " + won);
            // Time scale 0 also halts the WaitForSeconds waits in _SpawnNextWave, so no further
            // wave spawns while the end screen shows.
            Time.timeScale = 0;
            Game.Player.PlayerEntity.inst.playerController.DisableInput();
            Game.Player.PlayerEntity.inst.DisableCollisions();
            IngameUIHandler.inst.LoadEndScreen(won);
        }

        public void ResetLevel()
        {
            // Stops the pending wave coroutine so it cannot spawn into the reset scene.
            StopAllCoroutines();

            // reset player
            Game.Player.PlayerEntity.inst.ResetAll();

            // reset enemies/level
            while (enemyInstances.Count > 0)
            {
                // Entries are removed even when already destroyed, so null references do not
                // survive the reset.
                if (enemyInstances[0] != null && enemyInstances[0].gameObject != null)
                    Destroy(enemyInstances[0].gameObject);

                enemyInstances.RemoveAt(0);
            }
            while (enemyProjectiles.Count > 0)
            {
                if (enemyProjectiles[0] != null && enemyProjectiles[0].gameObject != null)
                    Destroy(enemyProjectiles[0].gameObject);

                enemyProjectiles.RemoveAt(0);
            }
            Game.PickUpManager.inst.Clear();

            // reset order state to pause enemies
            StateManager.inst.Reset(Game.GameEntity.State.Order);

            // Undoes the freeze from EndLevel. currentLevel is kept, so restarting the same level
            // afterwards needs StartLevel with forceLevelStart.
            Time.timeScale = 1f;
            Game.Player.PlayerEntity.inst.playerController.EnableInput();
            Game.Player.PlayerEntity.inst.EnableCollisions();
        }

        public void SpawnNextWave()
        {
            currentWave++;
            // Past the last wave the level is won only if no tracked enemies remain. The last
            // wave's wait always waits for the clear, so that check finds none.
            if (currentWave >= levels[currentLevel].waves.Count)
            {
                if (enemyInstances.Count == 0)
                {
                    EndLevel(true);
                }
                return;
            }
            Debug.Log("Starting next wave (" + currentWave + ")");

            // Every pack of the wave spawns in the same frame; the wait only comes between waves.
            var packs = levels[currentLevel].waves[currentWave].packs;
            for (int i = 0; i < packs.Count; i++)
            {
                var pack = packs[i];
                SpawnPack(pack);
            }

            StartCoroutine(_SpawnNextWave());
        }

        /// <summary>
        /// Returns how many enemies were spawned, which is 0 for an unimplemented pattern. Grid
        /// cells are multiples of enemySize. The offset centres a packSize-wide row on x: with
        /// packSize 4, enemySize.x 1 and packOffset.x 0, the offset is -2, so columns 0..4 land at
        /// -2..2. The row starts 15 units ahead on z.
        /// </summary>
        public int SpawnPack(Pack pack)
        {
            Debug.Log("Spawning pack");

            Vector3 offset = new Vector3(-pack.packSize * pack.enemySize.x / 2 + pack.packOffset.x,
                0.5f, 15 + pack.packOffset.z);                 //package size to do calculations with the x and z; y pos to center enemy; enemyZpos to not spawn them at the 
                                                                 //center of players position    
            Quaternion offsetRot = Quaternion.Euler(0, pack.direction * 45, 0); //Sets spawn pos according to correct angle.


            // A (packSize+1)-square grid of candidate cells; packSize 4 gives 25. Each pattern
            // below keeps a subset of these cells, except twolines.
            int count = (pack.packSize + 1) * (pack.packSize + 1);
            int enemyCount = 0;

            // Parents the enemy before setting its local pose so the offset is relative to
            // enemyHolder. The extra 180° yaw turns each enemy back toward the origin. Each spawn
            // is counted and registered in enemyInstances.
            Transform SpawnEnemy(Vector3 position)
            {
                var newEnemy = Instantiate(pack.prefab);
                newEnemy.parent = enemyHolder;
                newEnemy.localPosition = offsetRot * (offset + position);
                newEnemy.localRotation = offsetRot * Quaternion.Euler(0, 180, 0);
                var enemy = newEnemy.GetComponent<EnemyEntity>();

                enemy.InitiateMovement(pack.movementPattern, pack.direction);

                enemyCount++;

                enemyInstances.Add(enemy);
                return newEnemy;
            }

            switch (pack.spawningPattern)
            {
                // ALL ENEMIES (box)
                case Pack.SpawningPattern.box:
                    // Fills every cell: i % (packSize+1) is the column and i / (packSize+1) is the
                    // row. packSize 2 gives 9 enemies.
                    for (int i = 0; i < count; i++)
                    {
                        Vector3 pos = new Vector3(
                            i % (pack.packSize + 1) * pack.enemySize.x,
                            0,
                            i / (pack.packSize + 1) * pack.enemySize.z
                        );
                        SpawnEnemy(pos);
                    }
                    break;
                // RECTANGLE (rectangle)
                case Pack.SpawningPattern.rectangle:
                    for (int i = 0; i < count; i++)
                    {
                        int columnIndex = i % (pack.packSize + 1);
                        int rowIndex = i / (pack.packSize + 1);
                        // Keeps only border cells; packSize 4 gives 25 - 9 = 16 enemies.
                        if (columnIndex == 0 || columnIndex == pack.packSize ||
                            rowIndex == 0 || rowIndex == pack.packSize)
                        {
                            Vector3 pos = new Vector3(
                                columnIndex * pack.enemySize.x,
                                0,
                                rowIndex * pack.enemySize.z
                            );
                            SpawnEnemy(pos);
                        }
                    }
                    break;
                // SPHERE (sphere)
                case Pack.SpawningPattern.sphere:
                    // ideal 0-format 
                    int diameter = pack.packSize;
                    Vector3 center = new Vector3(
                        pack.enemySize.x * pack.packSize / 2,
                        0,
                        pack.enemySize.z * pack.packSize / 2
                    );
                    for (int i = 0; i < count; i++)
                    {
                        int columnIndex = i % (pack.packSize + 1);
                        int rowIndex = i / (pack.packSize + 1);
                        Vector3 pos = new Vector3(
                            columnIndex * pack.enemySize.x,
                            0,
                            rowIndex * pack.enemySize.z
                        );
                        // A filled disc. With packSize 4 and a unit enemySize, the centre is
                        // (2,0,2) and the limit is 2.25. Cell (1,0) at 2.24 spawns, while the
                        // corners at 2.83 do not, leaving 21 enemies.
                        float distance = (diameter + .5f) / 2 * Mathf.Min(pack.enemySize.x, pack.enemySize.z);
                        if (Vector3.Distance(center, pos) < distance)
                        {
                            SpawnEnemy(pos);
                        }
                    }
                    break;
                // CIRCLE (circle)
                case Pack.SpawningPattern.circle:
                    // ideal 0-format 
                    int circleDiameter = pack.packSize;
                    Vector3 circleCenter = new Vector3(
                        pack.enemySize.x * pack.packSize / 2,
                        0,
                        pack.enemySize.z * pack.packSize / 2
                    );
                    for (int i = 0; i < count; i++)
                    {
                        int columnIndex = i % (pack.packSize + 1);
                        int rowIndex = i / (pack.packSize + 1);
                        Vector3 pos = new Vector3(
                            columnIndex * pack.enemySize.x,
                            0,
                            rowIndex * pack.enemySize.z
                        );
                        float circleRadius = circleDiameter / 2f * Mathf.Min(pack.enemySize.x, pack.enemySize.z);
                        float distance = Vector3.Distance(circleCenter, pos);
                        float buffer = 0.4f * pack.enemySize.magnitude;

                        // A ring of width twice the buffer around the radius. With packSize 4 and
                        // enemySize (1,1,1), the radius is 2 and the buffer is about 0.69. Cell
                        // (0,2) spawns at a gap of 0, cell (1,1) at about 0.59, while a corner
                        // (gap 0.83) and the centre (gap 2) are skipped.
                        if (Mathf.Abs(distance - circleRadius) <= buffer)
                        {
                            SpawnEnemy(pos);
                        }
                    }
                    break;
                // CROSS (cross)
                case Pack.SpawningPattern.cross:
                    for (int i = 0; i < count; i++)
                    {
                        int columnIndex = i % (pack.packSize + 1);
                        int rowIndex = i / (pack.packSize + 1);
                        // Both diagonals. packSize 4 gives 9 enemies, since the centre cell is
                        // shared; packSize 3 gives 8.
                        if (columnIndex == rowIndex || columnIndex == pack.packSize - rowIndex)
                        {
                            Vector3 pos = new Vector3(
                            columnIndex * pack.enemySize.x,
                            0,
                            rowIndex * pack.enemySize.z
                        );
                            SpawnEnemy(pos);
                        }
                    }
                    break;
                // TWO LINES (twolines)
                case Pack.SpawningPattern.twolines:

                    int lineCount = 2;
                    // Integer division happens before scaling, so packSize 5 gives 2 * enemySize.x
                    // rather than 2.5.
                    float spacePerLine = pack.packSize / lineCount * pack.enemySize.x;
                    // Two enemies per row across packSize rows, 2 * packSize in total. With
                    // packSize 4 and unit size, the lines sit at local x 1 and 3, which is -1 and
                    // 1 after the offset.
                    for (int i = 0; i < pack.packSize; i++)
                    {
                        // offset already holds packOffset.x.
                        Vector3 lineStart = new Vector3(
                            0,
                            0,
                            i * pack.enemySize.z
                        );
                        // Adjust the starting position to move the line to the right by half the space taken by the line
                        lineStart.x += spacePerLine / 2;

                        for (int j = 0; j < lineCount; j++)
                        {
                            SpawnEnemy(lineStart + new Vector3(j * spacePerLine, 0, 0));
                        }
                    }
                    break;
                default:
                    Debug.LogError("Spawning Pattern not implemented! No enemies will be spawned!");
                    break;
            }
            return enemyCount;

        }

        /// <summary>
        /// The Contains check makes repeated calls, or calls for enemies not on the list, do
        /// nothing.
        /// </summary>
        public void EnemyDestroyed(EnemyEntity enemy)
        {
            if (enemyInstances.Contains(enemy))
            {
                enemyInstances.Remove(enemy);
            }
        }

        /// <summary>
        /// Runs once per spawned wave and ends by calling SpawnNextWave. Past the last wave, that
        /// call runs only the win check.
        /// </summary>
        IEnumerator _SpawnNextWave()
        {
            // With spawnIfNotClear set, the next wave is timed only and live enemies carry over.
            // The last wave always waits, as the win check after it runs once.
            if (!levels[currentLevel].waves[currentWave].spawnIfNotClear
                || currentWave == levels[currentLevel].waves.Count - 1)
            {
                Debug.Log("Waiting until previous wave is cleared");
                // Destroyed Unity objects compare equal to null, so this pruning lets the wait end
                // even when EnemyDestroyed was never called. Stepping i back keeps the element
                // that shifted into slot i from being skipped.
                while (enemyInstances.Count > 0)
                {
                    for (int i = 0; i < enemyInstances.Count; i++)
                    {
                        if (enemyInstances[i] == null)
                        {
                            enemyInstances.RemoveAt(i);
                            i--;
                        }
                    }

                    // Uses scaled time, so polling pauses while the time scale is 0.
                    yield return new WaitForSeconds(0.25f);
                }
                Debug.Log("Enemies cleared. Proceeding with wave delay");
            }

            // No delay after the last wave: the win check runs as soon as the clear is seen.
            if (currentWave < levels[currentLevel].waves.Count - 1)
            {
                float delay = levels[currentLevel].waveDelay;
                // For example, a waveDelay of 0 with the default 5 waits 5 seconds, while a
                // waveDelay of 2 waits 2.
                if (levels[currentLevel].waveDelay == 0f)
                    delay = defaultWaveDelay;
                Debug.Log("Spawning next wave in " + delay);
                yield return new WaitForSeconds(delay);
            }
            SpawnNextWave();
        }

    }
}
