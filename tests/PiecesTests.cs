/*
 * Checks smaller scene pieces. It covers touch sparks, the FPS label, the loading image, camera
 * size by screen shape, Peppa's sorting and the screenshot file.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PiecesTests
{
    [Fact]
    public void SparksFollowEveryStrokeOfTheFingerAtAnyTime()
    {
        Play.Boot("wait 1\ndown -3 2\nmove 0 4\nwait 0.2");
        GameObject[] stars = World.SceneObjects().Where(go => go.name == "Stars(Clone)").ToArray();
        // One stroke leaves ten star clones. The last one sits at the finger's position with z at
        // -1.
        Assert.Equal(10, stars.Length);
        Assert.True(stars.Last().transform.position == new Vector3(0f, 4f, -1f));
        Host.Play("up\nwait 1\ndown 0 0\nmove 2 2\nup");
        // A second stroke adds ten more, and the first ten are still present.
        Assert.Equal(20, World.SceneObjects().Count(go => go.name == "Stars(Clone)"));
        Play.NoErrors();
    }

    [Fact]
    public void TheFpsTextShowsTheFrameRateOnceASecond()
    {
        Play.Boot("wait 0.9");
        Text fps = Host.Find("FPS").GetComponent<Text>();
        // Before a full second has passed, the FPS text is still empty.
        Assert.True(string.IsNullOrEmpty(fps.text));
        Host.Wait(0.2f);
        Assert.Equal("50fps", fps.text);
    }

    [Fact]
    public void LoadingContentShowsOnceASceneLoadReportsProgress()
    {
        Play.Boot("wait 0.1");
        GameObject image = Host.Find("LoadingImage");
        Assert.False(image.activeSelf);
        Host.Command("click Play");
        Assert.True(image.activeSelf);
    }

    [Fact]
    public void OnlyAThreeByFourScreenGetsTheSetCameraSize()
    {
        Play.Boot("scene ShowQueueInSalon");
        Assert.Equal(10f, Camera.main.orthographicSize);
        try
        {
            // 1536 by 2048 is a 3:4 screen, so the camera size changes from the default 10 to 7.5.
            Host.Play("screen 1536 2048\nscene ShowQueueInSalon");
            Assert.Equal(7.5f, Camera.main.orthographicSize);
        }
        finally
        {
            // Screen size is static state, and the tests share one static world. It is reset here
            // so later tests start at 1080 by 1920.
            Screen.width = 1080;
            Screen.height = 1920;
        }
    }

    [Fact]
    public void PeppaGoesTenBackAndAReorderEventMovesItsSpritesToItsLine()
    {
        Play.Boot("scene ShowQueueInSalon\nwait 0.1");
        SpriteRenderer peppa = Host.Find("Peppa").GetComponent<SpriteRenderer>();
        Assert.Equal(-10, peppa.sortingOrder);
        Host.Command("event Peppa Reorder");
        Assert.Equal("Line_2", peppa.sortingLayerName);
        Play.NoErrors();
    }

    [Fact]
    public void TheScreenshotIsWrittenAndMovedToThePicturesFolder()
    {
        string pictures = "/mnt/sdcard/Pictures";
        // This records the outermost folder that did not exist beforehand, so cleanup deletes only
        // what the test created.
        string made = new[] { "/mnt/sdcard", pictures }.FirstOrDefault(d => !Directory.Exists(d));
        Directory.CreateDirectory(pictures);
        // The files already present are listed so the test can pick out the single new screenshot.
        string[] before = Directory.GetFiles(pictures);
        try
        {
            Play.Boot("scene InSalon\nclick Screenshot\nwait 0.1");
            Assert.Matches(@"/screenshot-\d+-\d+\.png$", Assert.Single(Directory.GetFiles(pictures).Except(before)));
            // No png is left in the save folder, which shows the file was moved rather than
            // copied.
            Assert.Empty(Directory.GetFiles(Play.Folder, "*.png"));
            Play.NoErrors();
        }
        finally
        {
            foreach (string file in Directory.GetFiles(pictures).Except(before))
                File.Delete(file);
            if (made != null)
                Directory.Delete(made, true);
        }
    }
}
