/*
 * Shows a progress bar at the bottom of the screen with a "you" pin, filled to the player's
 * progress through the mission. Boss missions use inverted boss progress; other missions use the
 * normalized time of the camera animation's clip. FillProgressBar starts a coroutine that waits in
 * real time, anchors the bar, optionally pops it open, then eases the fill and pin toward the
 * progress value. HideProgressBar stops that coroutine and hides the bar.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerProgressBarController : MonoBehaviour
{
    [SerializeField] private GameObject ProgressBarObj;
    [SerializeField] private Image fillImage;
    [SerializeField] private RectTransform progressBarPinYou;

    private float playerProgressPercentage, playerProgressPercentageTemp;
    private float floatTemp;
    private float progressBarSizeX;
    private Animation currentMissionAnimation;
    private string currentMissionAnimationName;
    private IEnumerator coroutineTemp;
    private RectTransform progressBarObjRT;

    public float getPlayerProgressPercentage
    {
        get
        {
            return playerProgressPercentage;
        }
    }

    private void Awake()
    {
        // Requires a scene object named "Animation Camera" with an Animation component. The bar
        // starts hidden.
        currentMissionAnimation = GameObject.Find("Animation Camera").GetComponent<Animation>();
        progressBarObjRT = ProgressBarObj.GetComponent<RectTransform>();

        HideProgressBar();
    }

    public void FillProgressBar(float newTimeToShow, float newPositionY, bool isAnimated)
    {
        // The clip name is captured when the fill is requested, not when the delayed coroutine
        // reads the progress.
        currentMissionAnimationName = currentMissionAnimation.clip.name;
        coroutineTemp = FillProgressBarProcess(newTimeToShow, newPositionY, isAnimated);
        StartCoroutine(coroutineTemp);
    }

    private IEnumerator FillProgressBarProcess(float newTimeToShow, float newPositionY, bool isAnimated)
    {
        yield return CoroutineUtil.WaitForRealSeconds(newTimeToShow);
        ProgressBarObj.SetActive(true);
        progressBarObjRT.anchorMin = new Vector2(0.05f, 0f);
        progressBarObjRT.anchorMax = new Vector2(0.95f, 0f);
        progressBarObjRT.pivot = new Vector2(0.5f, 0f);
        progressBarObjRT.anchoredPosition = new Vector2(0f, newPositionY);
        progressBarSizeX = progressBarObjRT.rect.size.x;

        if (MasterController.instance.GameOverController.IsBossMission())
        {
            // Boss progress 0.75 gives 0.01 + 0.25 = 0.26.
            playerProgressPercentage = 0.01f + (1f - MasterController.instance.GetBossProgress());
        }
        else
        {
            playerProgressPercentage = currentMissionAnimation[currentMissionAnimationName].normalizedTime;
        }
        //Para no llenar la barra hasta el 100%, a veces no termina de conseguir el 100% del avance y se queda en filas tensas.
        playerProgressPercentageTemp = playerProgressPercentage * 0.99f;
        fillImage.fillAmount = 0f;
        progressBarPinYou.anchoredPosition = Vector2.zero;

        floatTemp = 0f;

        if (isAnimated)
        {
            progressBarObjRT.localScale = Vector3.zero;

            // Height overshoot: each frame moves 20% of the way toward 1.21 and stops above 1.2
            // (0, 0.242, 0.436, and so on). The shrink loop then takes 5% of (0.996 + scale): 1.2
            // becomes 1.0902, then 0.9859, which ends the loop before the scale is set to exactly
            // 1.
            while (floatTemp < 1.2f)
            {
                floatTemp = floatTemp + (1.21f - floatTemp) * 0.2f;
                progressBarObjRT.localScale = new Vector3(1f, floatTemp, 1f);
                yield return null;
            }

            while (floatTemp > 1f)
            {
                floatTemp = floatTemp - (0.996f + floatTemp) * 0.05f;
                progressBarObjRT.localScale = new Vector3(1f, floatTemp, 1f);
                yield return null;
            }

            progressBarObjRT.localScale = Vector3.one;
            yield return CoroutineUtil.WaitForRealSeconds(0.1f);
        }
        else
        {
            yield return CoroutineUtil.WaitForRealSeconds(0.5f);
        }


        floatTemp = 0f;
        //Aplica el porcentaje a la barra de carga poco a poco
        while (floatTemp < playerProgressPercentageTemp)
        {

            // Each frame closes 10% of the gap to the full percentage, but the loop ends once the
            // fill reaches 99% of it, a point it reaches in a finite number of frames. At 0.5 the
            // fill runs 0.05, 0.095, and so on up to 0.495. The pin's x position is the bar width
            // times the fill.
            floatTemp = floatTemp + ((playerProgressPercentage - floatTemp) * 0.10f);
            fillImage.fillAmount = floatTemp;
            progressBarPinYou.anchoredPosition = new Vector2(progressBarSizeX * floatTemp, 0f);
            yield return null;
        }
        yield return null;
    }

    public void HideProgressBar()
    {
        // coroutineTemp is null only if no fill has been started yet, such as during the call from
        // Awake.
        if (coroutineTemp != null)
        {
            StopCoroutine(coroutineTemp);
        }
        ProgressBarObj.SetActive(false);
    }
}
