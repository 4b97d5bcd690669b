using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using InkCollection;
using Xunit;

namespace InkMLMath.Tests
{
    /// <summary>One short test for each job, through the window as the program joins it.</summary>
    public class JobTests
    {
        [Fact]
        public void StartOpensTheWindowWithTheDeviceAndBothOverlays()
        {
            frmInkCollector form = Ui.Open();
            Assert.Equal("E-testing tool", form.Text);
            DeviceInfo device = Ui.Get<DeviceInfo>(form, "deviceInfo");
            Assert.Equal(new[] { "resolution", "tabletMode", "maxTouches", "digitizerInfo" }, device.dInfoAttribute);
            Assert.Equal(new[] { "0", "0", "0" }, device.dInfoValue.GetRange(1, 3));
            Assert.Single(device.childNodes);
            Assert.False(Ui.Overlay("ioInkCollectionSolution").AutoRedraw);
            Assert.False(Ui.Overlay("ioInkCollectionAnswer").AutoRedraw);
            Assert.True(PageControls.btnNew.Enabled);
            Assert.False(PageControls.btnFinish.Enabled);
            Ui.Dispose(form);
        }

        [Fact]
        public void NewSessionRefusesAnEmptyIdThenLoadsTheQuestions()
        {
            frmInkCollector form = Ui.Open();
            List<string> shown = new List<string>();
            Ui.Answer(Ui.Press("OK"), Ui.Examinee("", "21"), Ui.Press("OK", shown), Ui.Examinee("S01", "21"));
            Ui.Click(form, "btnNew_Click");
            Assert.Contains("the examinee's ID", shown[0]);
            Assert.Equal("S01", Ui.Get<TextBox>(form, "txtID").Text);
            Assert.Equal("Question:  1/3", PageControls.txtPageID.Text);
            Assert.Equal("S01.inkml", Ui.Get<TextBox>(form, "txtFilename").Text);
            Assert.True(Ui.Get<Timer>(form, "autosaveTimer").Enabled);
            Ui.Dispose(form);
        }
    }
}
