using System;
using System.Windows.Forms;

namespace ScenarioBuilder.Utils 
{
    // Event handlers use by NativeWindowWithEvent
    public delegate void MessageEventHandler(object sender, ref Message m, ref bool cancel);

    // Subclass System.Windows.Forms.NativeWindow to add a new event
    // that will be fired when the native window receives a windows message
    // which allows the developer change the behavior of the form when a
    // message is received, even to the point of cancelling it completely.
    public class NativeWindowWithEvent : System.Windows.Forms.NativeWindow
    {
        // Event that will be fired when a window message is received
        public event MessageEventHandler ProcessMessage;

        // Send the windows message to the event subscribers
        protected override void WndProc(ref Message m)
        {
            // With no subscribers every message goes to the default handling.
            if (ProcessMessage != null)
            {
                // Variables for message and cancel from event args
                Boolean bCancel = false;

                // Fire event to see if other subscribers should process this
                ProcessMessage(this, ref m, ref bCancel);

                // Setting cancel drops the message; subscribers may also change m before it is
                // passed on.
                if (!bCancel)
                {
                    base.WndProc(ref m);
                }
            }
            else
            {
                base.WndProc(ref m);
            }
        }
    }

    public class DummyWindowWithEvent : NativeWindowWithEvent, IDisposable
    {
        public DummyWindowWithEvent()
        {
            // An empty CreateParams gives a window with no class or style, used only to receive
            // messages.
            CreateParams cp = new CreateParams();
            this.CreateHandle(cp);
        }

        public void Dispose()
        {
            // Check to see if the handle has already been destroyed
            if (Handle != IntPtr.Zero)
                // Destory the window if it has not yet been destroyed
                this.DestroyHandle();

        }
    }
}
