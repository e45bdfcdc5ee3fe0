/*
 * openMenu shows the final score, then counts down once per second and sends RestartGame to the
 * object tagged GameMan.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class gameOverMenuScript : MonoBehaviour
{
    public Text finalScoreText;
    public Text countDownText;
    public int secondsForRetry = 10;
    
    public void openMenu(int finalScore)
    {
        finalScoreText.text = finalScore.ToString();
        StartCoroutine(countdownForRestart());
    }


    IEnumerator countdownForRestart()
    {
        // The count includes 0, so 10 shows eleven values over about eleven seconds.
        for(int i = secondsForRetry; 0 <= i; i--)
        {
            countDownText.text = i.ToString();
            yield return new WaitForSeconds(1);
        }

        GameObject.FindWithTag("GameMan").SendMessage("RestartGame");
    }

}
