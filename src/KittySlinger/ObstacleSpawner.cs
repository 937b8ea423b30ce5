/*
 * Spawns collectable groups above this object as play goes on. Once the game starts, Update places
 * a group whenever the next free height is less than _minTopEdgeOffset above this object. Each
 * group is laid out from a chunk scheme taken from a shuffled queue; its cells get coins, except
 * at most one letter, one ammo refill and one jetpack. Score changes select a preset by minimum
 * required score, which reloads the scheme pool and probabilities. In the tutorial, the fifth
 * group is a row of jetpacks.
 */
using System;
using System.Collections.Generic;
using CalsaLio.API;
using CalsaLio.Utils;
using CalsaLio.Utils.MinMaxRange;
using UnityEngine;
using Random = UnityEngine.Random;
using PlayerPrefs = CalsaLio.Utils.PlayerPrefs.HPlayerPrefs;

namespace KittySlinger
{
    public class ObstacleSpawner : MonoBehaviour
    {
        [SerializeField] private Transform _environment;
        [SerializeField] private float _minTopEdgeOffset;
        [SerializeField] private int _tutorialJetpackCount;
        

        [SerializeField] private GameObject _ammo;
        [SerializeField] private GameObject _coin;
        [SerializeField] private GameObject _jetpack;
        
        
        /// <summary>
        /// Copied from the current preset by ReloadLevelSettings; they change only when the score
        /// enters another preset.
        /// </summary>
        private int _maxChunksWithoutAmmoRefill;
        private float _ammoRefillProbability;
        private float _jetpackProbability;
        private MinMaxInt _gapBetweenChunks;
        private ChunkScheme[] _chunkSchemes;


        private ChunkPresets _currentPreset;
        
        private Queue<ChunkScheme> _schemeQueue;
        private List<ChunkScheme> _shuffledSchemes;

        /// <summary>
        /// World height where the next group starts; it grows by each group's rows plus a random
        /// gap, and Setup resets it.
        /// </summary>
        private float _currentTopEdge;
        private float _lastGroupHeight;
        /// <summary>
        /// Consecutive groups without ammo; reaching _maxChunksWithoutAmmoRefill forces a refill.
        /// </summary>
        private int _chunksWithoutAmmoRefill;
        private int _groupsPlaced;

        private bool _isInTutorial;

        private bool _gameStarted;
        private List<ChunkPresets> _chunkPresets;
        
        private void Start()
        {
            // Read once here, so within this class the tutorial state stays fixed for the session.
            _isInTutorial = !PlayerPrefs.GetBool(GameplayController.TutorialPassedKey);

            GameplayController.GameStarted.AddListener(Setup);
            GameplayController.GameContinuedAfterRestart.AddListener(SetupAfterRestart);
            GameplayController.GameRestarted.AddListener(OnGameRestart);
            GameplayController.NewScoreReached.AddListener(OnNewScoreReached);
            
            // GetMatchingPreset assumes this list is non-empty and ordered by ascending
            // MinimumRequiredScore.
            _chunkPresets = HSingleton<ChunkController>.Instance.ChunkPresets.ChunkPresets;
            
            _schemeQueue = new Queue<ChunkScheme>();
            _shuffledSchemes = new List<ChunkScheme>();

            _currentPreset = GetMatchingPreset(0);
            ReloadLevelSettings(_currentPreset);
        }

        private void Setup()
        {
            // Placement starts one world height above this object's current position.
            _currentTopEdge = transform.position.y + HSingleton<WorldUtils>.Instance.GetHeight();
            _gameStarted = true;
        }
        
        private void SetupAfterRestart(int score)
        {
            Setup();
        }

        private void OnGameRestart()
        {
            // Halts placement until a continue calls Setup again, which also resets
            // _currentTopEdge.
            _gameStarted = false;
        }
        
        private void OnNewScoreReached(int score)
        {
            ChunkPresets newPreset = GetMatchingPreset(score);

            // Presets are compared by Id, so the queue is rebuilt only when the score crosses into
            // another preset.
            if (_currentPreset.Id != newPreset.Id)
            {
                _currentPreset = newPreset;
                ReloadLevelSettings(_currentPreset);
            }
        }

        private void ReloadLevelSettings(ChunkPresets preset)
        {
            _maxChunksWithoutAmmoRefill = preset.MaxChunksWithoutAmmoRefill;
            _chunkSchemes = preset.Chunks;
            _ammoRefillProbability = preset.AmmoRefillProbability;
            _jetpackProbability = preset.JetpackProbability;
            _gapBetweenChunks = preset.GapBetweenChunks;
            
            // Both collections are cleared so schemes from the old preset never mix in; the queue
            // refills when PlaceNewGroup finds it empty.
            _schemeQueue.Clear();
            _shuffledSchemes.Clear();
            FillListWithChunks();
        }
        
        /// <summary>
        /// Scans from the last preset down and returns the first whose minimum is met; with
        /// minimums 0, 50 and 100, a score of 70 gives the 50 preset, and if none match, the first
        /// is used.
        /// </summary>
        private ChunkPresets GetMatchingPreset(int score)
        {
            int presetsCount = _chunkPresets.Count;
            
            for (int i = presetsCount - 1; i >= 0; i--)
            {
                if (score >= _chunkPresets[i].MinimumRequiredScore)
                    return _chunkPresets[i];
            }

            return _chunkPresets[0];
        }

        private void Update()
        {
            // Checked every frame, and at most one group is placed per frame; before the start
            // PlaceNewGroup returns without moving the edge.
            if (_currentTopEdge - transform.position.y < _minTopEdgeOffset)
            {
                PlaceNewGroup();
            }
        }

        private void PlaceNewGroup()
        {
            if (!_gameStarted)
                return;
            
            // An empty queue is refilled by reshuffling the full scheme list, so each scheme
            // appears once per pass.
            if (_schemeQueue.Count == 0)
            {
                FillQueueWithChunks();
            }


            // Checked after the refill, so the tutorial row replaces the fifth group without using
            // up a scheme.
            if (_isInTutorial && _groupsPlaced == 4)
            {
                PlaceJetpackLine();
                return;
            }


            ChunkScheme scheme = _schemeQueue.Dequeue();


            // Groups span 80% of the world width centred on x 0; width 10 with 5 columns gives
            // size 8, start -4 and spacing 2. A single column sits at x 0.
            float horizontalSize = HSingleton<WorldUtils>.Instance.GetWidth() * 0.8f;
            float horizontalStart = -horizontalSize / 2f;

            float horizontalOffset = 0;

            if (scheme.Columns > 1)
                horizontalOffset = horizontalSize / (scheme.Columns - 1);
            else
                horizontalStart = 0;


            // Jetpacks never spawn in the tutorial, which gets its own row instead.
            bool spawnJetpack = Random.Range(0f, 1f) < _jetpackProbability && !_isInTutorial;


            // Ammo is forced once the streak without refills reaches the preset maximum.
            bool ammoRefill = Random.Range(0f, 1f) < _ammoRefillProbability || (_chunksWithoutAmmoRefill >= _maxChunksWithoutAmmoRefill);

            GameObject letterObject;
            int letterIndex = TryToGetLetterIndex(out letterObject, scheme.CollectablePositions.Length);

            _chunksWithoutAmmoRefill = ammoRefill ? 0 : _chunksWithoutAmmoRefill + 1;

            // Random.Range with ints excludes its maximum, so with 6 positions the index falls in
            // 0 to 4.
            int ammoIndex = ammoRefill
                ? Random.Range(0, scheme.CollectablePositions.Length - 1)
                : -1;

            int jetpackIndex = spawnJetpack
                ? Random.Range(0, scheme.CollectablePositions.Length - 1)
                : -1;
            
            
            int i = 0;
            foreach (Vector2Int cell in scheme.CollectablePositions)
            {
                // Cells are 1-based: column c sits at horizontalStart + (c-1) * offset and row r
                // sits r-1 units above the top edge, so cell (1,1) lands at horizontalStart,
                // _currentTopEdge.
                Vector3 collectablePosition = new Vector3(horizontalStart + (cell.x - 1) * horizontalOffset,
                    _currentTopEdge + (cell.y - 1), 0);
                
                
                // When indices coincide, a letter beats ammo and ammo beats a jetpack; every other
                // cell gets a coin.
                GameObject currentObject = _coin;
                if (i == letterIndex)
                {
                    currentObject = letterObject;
                }
                else if (i == ammoIndex)
                {
                    currentObject = _ammo;
                }
                else if (i == jetpackIndex)
                {
                    currentObject = _jetpack;
                }
                
                Instantiate(currentObject, collectablePosition, Quaternion.identity, _environment);
                i++;
            }


            // Moves past this group's rows plus a random gap from the preset range.
            _currentTopEdge += scheme.Rows + _gapBetweenChunks.GetRandomValue();
            _groupsPlaced++;
        }


        private void PlaceJetpackLine()
        {
            float horizontalSize = HSingleton<WorldUtils>.Instance.GetWidth() * 0.8f;

            float horizontalStart = -horizontalSize / 2f;
            // Spreads the jetpacks evenly across the same 80% width, with the first and last at
            // its edges.
            float horizontalOffset = horizontalSize / (_tutorialJetpackCount - 1);


            for (int i = 0; i < _tutorialJetpackCount; i++)
            {
                Vector3 position = new Vector3(horizontalStart + i * horizontalOffset, _currentTopEdge, 0);
                Instantiate(_jetpack, position, Quaternion.identity, _environment);
            }


            // The row counts as one unit high plus the usual gap, and raising _groupsPlaced past 4
            // keeps it from appearing again.
            _currentTopEdge += 1f + _gapBetweenChunks.GetRandomValue();
            _groupsPlaced++;
        }

        private void FillQueueWithChunks()
        {
            // Shuffles in place with the list extension, then enqueues in the shuffled order.
            _shuffledSchemes.Shuffle();

            _shuffledSchemes.ForEach(x => { _schemeQueue.Enqueue(x); });
        }

        private void FillListWithChunks()
        {
            foreach (ChunkScheme scheme in _chunkSchemes)
            {
                _shuffledSchemes.Add(scheme);
            }
        }

        private int TryToGetLetterIndex(out GameObject letterObject, int chunkSize)
        {
            bool result = HApi.Gameplay.TryGetLetter(out letterObject, _environment);

            if (!result)
                return -1;

            // Uses the same exclusive range as the ammo and jetpack picks, so the index falls in 0
            // to chunkSize-2.
            return Random.Range(0, chunkSize - 1);
        }
    }
}
