/*
 * Animates three signed bars (low, med, high), each drawn as an upward "high" transform or a
 * downward "low" transform scaled by its value. Raw values are divided by a range, clamped to
 * -1..1 and stored as targets. A coroutine then lerps the shown values toward the targets over
 * about a third of a second, rescaling the bars each frame. A new set of values stops the running
 * animation, and the new run starts from whatever values the bars had reached.
 */
using UnityEngine;
using System.Collections;

public class HPGraph : MonoBehaviour {

    public Transform lowBarHigh;
    public Transform lowBarLow;
    public Transform medBarHigh;
    public Transform medBarLow;
    public Transform highBarHigh;
    public Transform highBarLow;
    private float lowValue;
    private float medValue;
    private float highValue;
    private float targetLowValue;
    private float targetMedValue;
    private float targetHighValue;
    /// <summary>
    /// A normalised value of 1 gives a bar y scale of maxBarHeight; maxBarRange is the raw value
    /// that maps to that height.
    /// </summary>
    public float maxBarHeight = 72f;
    public float maxBarRange = 17f;
    private Vector3 tempVector = Vector3.zero;
	
    /// <summary>
    /// Each call overwrites maxBarRange, and a call without a range resets it to 17. Example: low
    /// 8.5 with range 17 gives 0.5, a high bar scaled to 36 on y.
    /// </summary>
    public void SetGraphValues(float low, float med, float high, float newBarRange = 17f) {
        // update max bar range incase this changes (eg default engine to t-rex engine)
        maxBarRange = newBarRange;
        
        // normalize values by the max bar range
        low /= maxBarRange;
        med /= maxBarRange;
        high /= maxBarRange;

        // now apply to graph
        SetNormalizedGraphValues(low, med, high);
    }

    public void SetNormalizedGraphValues(float low, float med, float high) {
        // Clamping keeps a bar within maxBarHeight in either direction; raw 34 over range 17 gives
        // 2, which is clamped to 1.
        targetLowValue = Mathf.Clamp(low, -1f, 1f);
        targetMedValue = Mathf.Clamp(med, -1f, 1f);
        targetHighValue = Mathf.Clamp(high, -1f, 1f);

        // The coroutine is started by name so the running one can be stopped by name first.
        StopCoroutine("DoApplyNewBarValues");
        StartCoroutine("DoApplyNewBarValues");
    }

    private IEnumerator DoApplyNewBarValues() {
        // store initial values
        float currentLowValue = lowValue;
        float currentMedValue = medValue;
        float currentHighValue = highValue;

        // lerp to new values
        float timeCount = 0f;
        // timeCount grows by three times the frame time, so the lerp lasts about 1/3 second; a
        // long frame can push it past 1 early, which is why the targets are applied again after
        // the loop.
        while (timeCount < 1f) {
            lowValue = Mathf.Lerp(currentLowValue, targetLowValue, timeCount);
            medValue = Mathf.Lerp(currentMedValue, targetMedValue, timeCount);
            highValue = Mathf.Lerp(currentHighValue, targetHighValue, timeCount);
            UpdateBar(lowBarHigh, lowBarLow, lowValue);
            UpdateBar(medBarHigh, medBarLow, medValue);
            UpdateBar(highBarHigh, highBarLow, highValue);
            timeCount += (Time.deltaTime * 3f);
            yield return new WaitForEndOfFrame();
        }

        // update to target values
        lowValue = targetLowValue;
        medValue = targetMedValue;
        highValue = targetHighValue;
        UpdateBar(lowBarHigh, lowBarLow, lowValue);
        UpdateBar(medBarHigh, medBarLow, medValue);
        UpdateBar(highBarHigh, highBarLow, highValue);
    }

    /// <summary>
    /// Zero hides both bars; a positive value shows only the high bar and a negative one only the
    /// low bar, scaled by its size. For example, -0.25 with height 72 gives the low bar a y scale
    /// of 18, and x and z are kept.
    /// </summary>
    private void UpdateBar(Transform targetBarHighTransform, Transform targetBarLowTransform, float targetValue) {
        if (targetValue == 0f) {
            // disable both high and low bars
            targetBarHighTransform.gameObject.SetActive(false);
            targetBarLowTransform.gameObject.SetActive(false);
        } else {
            if (targetValue > 0f) {
                // enable high bar, scaled with normalized target value
                targetBarHighTransform.gameObject.SetActive(true);
                targetBarLowTransform.gameObject.SetActive(false);
                tempVector = targetBarHighTransform.localScale;
                tempVector.y = maxBarHeight * targetValue;
                targetBarHighTransform.localScale = tempVector; 
            } else {
                // enagle low bar, scale with negative normalized target value
                targetBarHighTransform.gameObject.SetActive(false);
                targetBarLowTransform.gameObject.SetActive(true);
                tempVector = targetBarLowTransform.localScale;
                tempVector.y = maxBarHeight * -targetValue;
                targetBarLowTransform.localScale = tempVector;
            }
        }
    }
}
