/*
 * Carries a selected content index and graph style for a status selection event; both are set once
 * in the constructor and read-only to listeners.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using WLCP.Core.Platform_features;

namespace WLCP.Android.Util
{
    public class StatusContentSelectionEventArgs : EventArgs
    {
        public int ContentIndex { get; private set; }
        public GraphStyle VisualIndex { get; private set; }

        public StatusContentSelectionEventArgs(int contentIndex, GraphStyle visualIndex)
        {
            this.ContentIndex = contentIndex;
            this.VisualIndex = visualIndex;
        }
    }
}
