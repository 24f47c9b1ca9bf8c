// Issue 6: the small scene components that compute something: the geared wheel, island 2's cables,
// letter spacing, HwTools' helpers and the iPhone X flag.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ComponentsTests
{
    [Fact]
    public void RationGameTurnsItsWheelBy50DegreesASecondTimesItsRatio()
    {
        TestHost.Fresh();
        RationGame wheel = new GameObject("Wheel").AddComponent<RationGame>();
        wheel.ration = 2;
        TestHost.Run(1);
        // With ration 2 the wheel turns 100 degrees in the second, and turned the negative way
        // that reads back as 360 - 100 = 260, since localEulerAngles reports 0 to 360; the check
        // allows one decimal place.
        Assert.Equal(260f, wheel.transform.localEulerAngles.z, 1);
    }

    [Fact]
    public void CableTextStartsAtTheFirstCableAndShowsTheNextOnEachEventWrappingAfterEight()
    {
        TestHost.Fresh();
        GameObject island = new GameObject("Island2");
        for (int i = 1; i <= 8; i++)
            TestHost.Child(island, "Cable_" + i);
        CableText cables = TestHost.Child<CableText>(island, "CableText");
        cables.parent = island.transform;
        cables.cable = TestHost.Child(island, "Cable").transform;
        cables.InitCable();
        // Names of the island's active children that start with Cable_, so the Cable template and
        // the CableText object are never counted.
        Func<string[]> shown = () => island.transform.Cast<Transform>().Where(t => t.name.StartsWith("Cable_") && t.gameObject.activeSelf).Select(t => t.name).ToArray();
        // After InitCable only the first cable is active.
        Assert.Equal(new[] { "Cable_1" }, shown());

        Host.Send(cables.gameObject, "CreateCable");
        Assert.Contains("Cable_2", shown());
        // Seven more make eight CreateCable events in all; after them UI_GamePanelButton.CloundNum
        // reads 1 and all eight cables are active.
        for (int i = 0; i < 7; i++)
            Host.Send(cables.gameObject, "CreateCable");
        Assert.Equal(1, UI_GamePanelButton.CloundNum);
        Assert.Equal(8, shown().Length);
    }

    [Fact]
    public void TextJianJuMovesEachCharacterByItsIndexTimesTheSpacing()
    {
        TestHost.Fresh();
        TextJianJu spacing = new GameObject("Label").AddComponent<TextJianJu>();
        spacing._textSpacing = 2;
        VertexHelper vh = new VertexHelper();
        // Three quads of four vertices, one per character as a text mesh holds them; character c's
        // vertices sit at x = c*10 + v.
        for (int c = 0; c < 3; c++)
        {
            for (int v = 0; v < 4; v++)
                vh.AddVert(new UIVertex { position = new Vector3(c * 10 + v, 0, 0) });
            vh.AddTriangle(c * 4, c * 4 + 1, c * 4 + 2);
            vh.AddTriangle(c * 4 + 2, c * 4 + 3, c * 4);
        }
        spacing.ModifyMesh(vh);
        for (int i = 0; i < 12; i++)
        {
            UIVertex vertex = new UIVertex();
            vh.PopulateUIVertex(ref vertex, i);
            // Each vertex moves by its character index times the spacing of 2: vertex 9 is
            // character 2, corner 1, so it goes from 21 to 2*12 + 1 = 25.
            Assert.Equal((i / 4) * 12 + i % 4, vertex.position.x);
        }
    }

    [Fact]
    public void HwToolsCountsSecondsFitsAnImageFindsTheLastActiveChildAndLoadsWithADefault()
    {
        TestHost.Fresh();
        DateTime start = new DateTime(2020, 1, 1);
        // One day, two hours, three minutes and 4.5 seconds is 86400 + 7200 + 180 + 4.5 = 93784.5
        // seconds; the exact float check expects 93784, so the half second is dropped.
        Assert.Equal(93784f, HwTools.Instance.GetSeconds(start, start.AddDays(1).AddHours(2).AddMinutes(3).AddSeconds(4.5)));

        Image image = new GameObject("Icon").AddComponent<Image>();
        image.sprite = Sprite.Create(new Texture2D(200, 100), new Rect(0, 0, 200, 100), new Vector2(0.5f, 0.5f));
        // A 200 by 100 sprite fitted into 100 by 100 keeps its 2:1 shape at half size, 100 by 50;
        // into 400 by 100 the height limits it, giving scale 1 and 200 by 100.
        HwTools.Instance.SetTextureFit(image, new Vector2(100, 100));
        Assert.Equal(new Vector2(100, 50), image.GetComponent<RectTransform>().sizeDelta);
        HwTools.Instance.SetTextureFit(image.GetComponent<RectTransform>(), new Vector2(400, 100));
        Assert.Equal(new Vector2(200, 100), image.GetComponent<RectTransform>().sizeDelta);

        GameObject parent = new GameObject("List");
        TestHost.Child(parent, "A");
        TestHost.Child(parent, "B");
        TestHost.Child(parent, "C").SetActive(false);
        // C is inactive, so the last active child is B.
        Assert.Equal("B", HwTools.Instance.GetLastChildInScenes(parent.transform).name);

        // With nothing saved the default 7 comes back; once 3 is saved under the key it is
        // returned instead of the default.
        Assert.Equal(7, HwTools.Instance.LoadES2("Hw_TodayWatchVideo", 7));
        ES2.Save(3, "Hw_TodayWatchVideo");
        Assert.Equal(3, HwTools.Instance.LoadES2("Hw_TodayWatchVideo", 7));
    }

    [Fact]
    public void DeviceManagerFlagsTheIPhoneXByItsModel()
    {
        TestHost.Fresh();
        Assert.False(DeviceManager.Instance.IsIPhoneX);
        // A second Fresh starts over so the device model is set before DeviceManager.Instance is
        // next used.
        TestHost.Fresh();
        Host.SetDeviceModel("iPhone10,3");
        Assert.True(DeviceManager.Instance.IsIPhoneX);
    }
}
