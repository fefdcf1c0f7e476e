// STAND-IN: a plain replacement for the Windows Media Player ActiveX control and its interop
// types, which cannot be had here. It renders and plays nothing: play() sets the state to
// playing and, unless looping, the media "ends" on the next timer tick.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace WMPLib
{
    public enum WMPPlayState
    {
        wmppsUndefined,
        wmppsStopped,
        wmppsPlaying,
        wmppsMediaEnded
    }

    public class WMPSettings
    {
        public bool Loop = false;

        public void setMode(string Mode, bool Value)
        {
            if (Mode == "Loop")
                Loop = Value;
        }
    }

    public class WMPControls
    {
        private AxWMPLib.AxWindowsMediaPlayer Player;
        public double currentPosition;

        public WMPControls(AxWMPLib.AxWindowsMediaPlayer Player)
        {
            this.Player = Player;
        }

        public void play()
        {
            Player.SetPlayState(WMPPlayState.wmppsPlaying);
        }

        public void stop()
        {
            Player.SetPlayState(WMPPlayState.wmppsStopped);
        }
    }
}

namespace AxWMPLib
{
    public class AxWindowsMediaPlayer : Control, ISupportInitialize
    {
        public AxHost.State OcxState;
        public string URL = "";
        public WMPLib.WMPSettings settings = new WMPLib.WMPSettings();
        public WMPLib.WMPControls Ctlcontrols;
        public WMPLib.WMPPlayState playState = WMPLib.WMPPlayState.wmppsUndefined;
        public event EventHandler StatusChange;

        private Timer EndTimer = new Timer();

        public AxWindowsMediaPlayer()
        {
            Ctlcontrols = new WMPLib.WMPControls(this);
            EndTimer.Interval = 100;
            // The control reads no file and plays nothing. Each play without looping reports the
            // media ended 100 ms later, unlike Windows Media Player, which plays the URL and
            // reports the end when the media finishes.
            EndTimer.Tick += (sender, e) => SetPlayState(WMPLib.WMPPlayState.wmppsMediaEnded);
        }

        internal void SetPlayState(WMPLib.WMPPlayState State)
        {
            EndTimer.Stop();
            playState = State;
            if (State == WMPLib.WMPPlayState.wmppsPlaying && !settings.Loop)
                EndTimer.Start();
            if (StatusChange != null)
                StatusChange(this, EventArgs.Empty);
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                EndTimer.Dispose();
            base.Dispose(disposing);
        }
    }
}
