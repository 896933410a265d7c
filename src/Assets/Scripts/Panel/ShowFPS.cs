/*
 * Shows frames per second in a Text, refreshed about once a second from a smoothed frame time.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class ShowFPS : MonoBehaviour
{

    private float deltaTime = 0.0f;
	float oneSecond;
    // Update is called once per frame
	Text fpsText;
    private void Awake()
    {
		fpsText = GetComponent<Text>();
    }
    void Update () {
		if (oneSecond > 0.99f) {
			fpsText.text = (string.Format("{0:0.}fps", 1.0f / deltaTime * Time.timeScale));
			oneSecond = 0;
        }
		oneSecond += Time.deltaTime;
        // Exponential average: each frame moves the stored frame time 10% toward the latest delta.
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
	}
}
