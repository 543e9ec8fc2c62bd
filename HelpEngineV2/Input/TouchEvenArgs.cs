/*
 * Event data for one touch point and its index within the current touch collection. Setting
 * Handled stops further dispatch.
 */
using Microsoft.Xna.Framework.Input.Touch;
using System;

namespace HelpEngineV2.Input
{
  public class TouchEvenArgs:EventArgs
    {
      public bool Handled { get; set; }

      public int Index { get; private set; }

      public TouchLocation TouchLocation { get; private set; }

      public TouchEvenArgs(int index, TouchLocation tl)
      {
          this.Index = index;
          this.TouchLocation = tl;
          // Each new event starts unhandled.
          Handled = false;
      }
    }
}
