/*
 * Keeps a five-entry leaderboard of name and score pairs. Start loads entries from a JSON file
 * under the data path, or fills five placeholder entries when the file is absent. SaveScores
 * writes the first five entries back as an object keyed "1" to "5".
 */
using System.Collections.Generic;
using System.IO;
using SimpleJSON;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine;

namespace Valvavan.SnakeGame3d
{
    public class Score
    {
        public string name;
        public int score;

        public Score(string name1, int score1)
        {
            name = name1;
            score = score1;
        }
    }

    public class LeaderBoard : MonoBehaviour
    {
        private string gameDataProjectFilePath = "/StreamingAssets/leaderboard.json";
        /// <summary>
        /// SaveScores reads indices 0 to 4, so the list needs at least five entries.
        /// </summary>
        public List<Score> LB = new List<Score>();

        // Start is called before the first frame update
        void Start()
        {
            LoadScores();
        }

        // Update is called once per frame
        void Update()
        {

        }

        private void LoadScores()
        {
            string filePath = Application.dataPath + gameDataProjectFilePath;
            if (File.Exists(filePath))
            {
                string dataAsJson = File.ReadAllText(filePath);
                JSONNode Scores = JSON.Parse(dataAsJson);

                for (int i = 0; i < 5; i++)
                {
                   // Children are taken by position, each an array of name then score, converted
                   // to string and int by SimpleJSON.
                   Score newScore = new Score(Scores[i][0], Scores[i][1]);
                   LB.Add(newScore);
                }
            }
            else
            {
                // One Score instance is added five times, so every slot refers to the same object.
                Score newScore = new Score("AAA", 0);
                for (int i = 0; i < 5; i++)
                {
                    LB.Add(newScore);
                }
            }
            
        }

        private void SaveScores()
        {
            string allScoresAsJson = "{";
            for (int i = 0; i < 5; i++)
            {
                // For i = 0 with "AAA" and 0 this appends "1": ["AAA", 0].
                allScoresAsJson += "" +
                    '"' + (i + 1) + '"' + ": [" +
                    '"' + LB[i].name + '"' + ", " + 
                    LB[i].score + "]";

                // Commas go between entries only, none after the fifth.
                if(i < 4)
                {
                    allScoresAsJson += ',';
                }
            }

            string filePath = Application.dataPath + gameDataProjectFilePath;
            File.WriteAllText(filePath, allScoresAsJson + '}');
        }
    }
}
