/*
 * Polls the touch panel on each Update and dispatches input to registered receivers in the order
 * they were added. Each touch point goes to the touchables until one sets Handled. Then every
 * queued gesture goes to the gesturables the same way. The Id of the last handled touch is
 * remembered, and touches with that Id are skipped on later updates.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Input.Touch;

namespace HelpEngineV2.Input
{
  public class InputManager
    {
        /// <summary>
        /// Only one Id is kept, so a newly handled touch replaces the earlier one and that earlier
        /// finger is dispatched again.
        /// </summary>
        int HandledID;

        private List<ITouchable> TouchList;
        private List<IGesturable> GestureList;

      public InputManager()
      {
          TouchList = new List<ITouchable>();
          GestureList = new List<IGesturable>();
      }


      public void Reset()
      {
          TouchList.Clear();
          GestureList.Clear();
      }

      public void AddItem(ITouchable item)
      {
          TouchList.Add(item);
      }

      public void Remove(ITouchable item)
      {
          TouchList.Remove(item);
      }

      public void AddItem(IGesturable item)
      {
          GestureList.Add(item);
      }

      public void Remove(IGesturable item)
      {
          GestureList.Remove(item);
      }



      public void Update(float time)
      {
          TouchCollection touchs = TouchPanel.GetState();

          TouchEvenArgs e;
          for (int i = 0; i < touchs.Count; i++)
          {

              TouchLocation touch = touchs[i];

              if (touch.Id != HandledID)
              {
                   e = new TouchEvenArgs(i, touch);

                  // List order sets priority: the first receiver that marks the event handled
                  // stops delivery to those after it.
                  foreach (ITouchable item in TouchList)
                  {
                      if (item.CanTouch)
                          item.TouchAction(e);

                      // This is checked after each item, so a receiver that handles the touch ends
                      // the loop at once.
                      if (e.Handled)
                      {
                          HandledID = e.TouchLocation.Id;
                          break;
                      }
                  }
              }
          }

          // Gestures are read only when some gesture type is enabled on the panel.
          if (TouchPanel.EnabledGestures != GestureType.None)
          {
              // The loop drains the whole gesture queue on every update, so gestures are never
              // left over for the next one.
              while (TouchPanel.IsGestureAvailable)
              {
                  GestureSample gesture= TouchPanel.ReadGesture();
                  GestureEvenArgs e2 = new GestureEvenArgs(gesture);

                  //观察者模式
                  foreach (IGesturable item in GestureList)
                  {
                      if (item.ReadGesture)
                          item.GestureAction(e2);

                      if (e2.Handled)
                          break;
                  }
              }
          }


      }

    }
}
