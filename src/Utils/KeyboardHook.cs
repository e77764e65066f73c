/*
 * Turns a text shortcut such as "Ctrl+Shift+F5" into a system-wide Windows hot key and raises
 * KeyPressed when that key is pressed. RegisterHotkey splits the string into four modifier flags
 * and one key name, converts the name with Enum.Parse, and registers the combination through
 * user32 against the handle of a captionless NativeWindow owned by the hook. That window's WndProc
 * decodes WM_HOTKEY messages, and the hook's constructor relays them as the hook's own event. Each
 * registration takes the next id from _currentId, and Dispose unregisters ids from the highest
 * down to 1 before releasing the window.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ScenarioBuilder.Utils
{
  public sealed class KeyboardHook : IDisposable
  {
      /// <summary>
      /// Modifier flags set by RegisterHotkey from the parsed shortcut; together they choose which
      /// ModifierKeys values are ORed for registration.
      /// </summary>
      private bool m_hasAltMod;
      private bool m_hasCtrlMod;
      private bool m_hasShiftMod;
      private bool m_hasWinMod;
      /// <summary>
      /// Enum value of the key name, parsed case-insensitively from m_nonModKeyName.
      /// </summary>
      private Keys m_nonModKey;

      // Registers a hot key with Windows.
      [DllImport("user32.dll")]
      private static extern bool RegisterHotKey(IntPtr hWnd, int id, uint fsModifiers, uint vk);
      // Unregisters the hot key with Windows.
      [DllImport("user32.dll")]
      private static extern bool UnregisterHotKey(IntPtr hWnd, int id);

      /// <summary>
      /// The combination string as passed to the latest RegisterHotkey call, also used in the
      /// registration failure message.
      /// </summary>
      public string shortcutKeys
      {
          get { return m_shortcutKeys; }
      }

      public string shortcutMethodName
      {
          get { return m_shortcutMethodName; }
      }

      public bool HasAltModifier
      {
          get { return m_hasAltMod; }
      }

      public bool HasCtrlModifier
      {
          get { return m_hasCtrlMod; }
      }

      public bool HasShiftModifier
      {
          get { return m_hasShiftMod; }
      }

      public bool HasWindowsKeyModifier
      {
          get { return m_hasWinMod; }
      }

      public string nonModifierKeyName
      {
          get { return m_nonModKeyName; }
      }

      public Keys nonModifierKey
      {
          get { return m_nonModKey; }
      }

      private String m_shortcutKeys = "";
      private String m_shortcutMethodName = "";
      private String m_nonModKeyName = "";
      /// <summary>
      /// Created together with the hook, so a window handle exists before any hot key is registered
      /// against it.
      /// </summary>
      private Window _window = new Window();
      /// <summary>
      /// Last hot key id handed out; ids start at 1 and are never reused, which lets Dispose
      /// unregister them by counting down.
      /// </summary>
      private int _currentId;

      /// <summary>
      /// Relays the inner window's event with the hook itself as sender, so subscribers attach only
      /// to KeyboardHook; nothing is raised while no one is subscribed.
      /// </summary>
      public KeyboardHook()
      {
          // register the event that is fired after the key press.
          _window.KeyPressed += delegate(object sender, KeyPressedEventArgs args)
          {
              if (KeyPressed != null)
              {
                  KeyPressed(this, args);
              }
          };
      }

      /// <summary>
      /// Case-insensitive name lookup; Enum.Parse throws for a name that is not a member.
      /// </summary>
      private ModifierKeys getShortcutModifier(String name)
      {
          return (ModifierKeys)Enum.Parse(typeof(ModifierKeys), name, true);
      }

      private Keys getShortcutKey(String name)
      {
          return (Keys)Enum.Parse(typeof(Keys), name, true);
      }

      /// <summary>
      /// Each call consumes a new id even when Windows rejects the registration, so a failed
      /// attempt still counts in _currentId.
      /// </summary>
      private void RegisterHotKey(ModifierKeys modifier, Keys key)
      {
          _currentId = _currentId + 1;

          // register the hot key.
          if (!RegisterHotKey(_window.Handle, _currentId, (uint)modifier, (uint)key))
          {
              // The message names the shortcut and action of the current RegisterHotkey call, so
              // the caller can report which mapping Windows refused, for example one already
              // registered elsewhere.
              throw new InvalidOperationException(m_shortcutKeys + " for action: " + m_shortcutMethodName + "\n");
          }
      }

      /// <summary>
      /// Records the combination and action name, splits on '+' into modifiers and one key, then
      /// registers them. With "Ctrl+Alt+Q", ctrl and alt set their flags, "Q" becomes the key name,
      /// and the Alt|Control branch below is taken.
      /// </summary>
      public void RegisterHotkey(String keyCombination, String methodName)
      {
          m_shortcutKeys = keyCombination;
          m_shortcutMethodName = methodName;               

          if (keyCombination.Length > 0)
          {
              // Without a '+' the whole string is the key, so "F9" registers with
              // ModifierKeys.None.
              if (keyCombination.IndexOf('+') != -1)
              {
                  String[] parsedSubstrings = keyCombination.Split(new char[] { '+' });

                  if (parsedSubstrings.Length > 0)
                  {
                      foreach (String part in parsedSubstrings)
                      {
                          // Modifier names match in any letter case; any other part is taken as
                          // the key, and a later part overwrites an earlier one, so "A+B"
                          // registers B.
                          if (part.ToLower() == "ctrl")
                          {
                              m_hasCtrlMod = true;
                          }
                          else if (part.ToLower() == "alt")
                          {
                              m_hasAltMod = true;
                          }
                          else if (part.ToLower() == "shift")
                          {
                              m_hasShiftMod = true;
                          }
                          else if (part.ToLower() == "win")
                          {
                              m_hasWinMod = true;
                          }
                          else
                          {
                              m_nonModKeyName = part;
                          }
                      }
                  }
              }
              else
              {
                  m_nonModKeyName = keyCombination;
              }            
          }

          // A trailing '+', as in "Ctrl+", leaves the key name empty and ends in the exception
          // below instead of a registration.
          if (m_nonModKeyName.Length > 0)
          {
              // Throws before any registration if the name is not a Keys member, leaving
              // _currentId unchanged.
              m_nonModKey = getKeyEnumValue(m_nonModKeyName);
               
              // Each of the sixteen on/off combinations of the four flags has exactly one branch,
              // and that branch ORs the matching ModifierKeys values.
              if (m_hasAltMod && m_hasCtrlMod && m_hasShiftMod && m_hasWinMod)
              {
                  RegisterHotKey(ModifierKeys.Alt | ModifierKeys.Control | ModifierKeys.Shift | ModifierKeys.Win, m_nonModKey);
              }
              else if (m_hasAltMod && m_hasCtrlMod && m_hasShiftMod && !m_hasWinMod)
              {
                  RegisterHotKey(ModifierKeys.Alt | ModifierKeys.Control | ModifierKeys.Shift, m_nonModKey);
              }
              else if (m_hasAltMod && m_hasCtrlMod && !m_hasShiftMod && m_hasWinMod)
              {
                  RegisterHotKey(ModifierKeys.Alt | ModifierKeys.Control | ModifierKeys.Win, m_nonModKey);
              }
              else if (m_hasAltMod && !m_hasCtrlMod && m_hasShiftMod && m_hasWinMod)
              {
                  RegisterHotKey(ModifierKeys.Alt | ModifierKeys.Shift | ModifierKeys.Win, m_nonModKey);
              }
              else if (!m_hasAltMod && m_hasCtrlMod && m_hasShiftMod && m_hasWinMod)
              {
                  RegisterHotKey(ModifierKeys.Control | ModifierKeys.Shift | ModifierKeys.Win, m_nonModKey);
              }
              else if (m_hasAltMod && m_hasCtrlMod && !m_hasShiftMod && !m_hasWinMod)
              {
                  RegisterHotKey(ModifierKeys.Alt | ModifierKeys.Control, m_nonModKey);
              }
              else if (m_hasAltMod && !m_hasCtrlMod && m_hasShiftMod && !m_hasWinMod)
              {
                  RegisterHotKey(ModifierKeys.Alt | ModifierKeys.Shift, m_nonModKey);
              }
              else if (m_hasAltMod && !m_hasCtrlMod && !m_hasShiftMod && m_hasWinMod)
              {
                  RegisterHotKey(ModifierKeys.Alt | ModifierKeys.Win, m_nonModKey);
              }
              else if (!m_hasAltMod && m_hasCtrlMod && m_hasShiftMod && !m_hasWinMod)
              {
                  RegisterHotKey(ModifierKeys.Control | ModifierKeys.Shift, m_nonModKey);
              }
              else if (!m_hasAltMod && m_hasCtrlMod && !m_hasShiftMod && m_hasWinMod)
              {
                  RegisterHotKey(ModifierKeys.Control | ModifierKeys.Win, m_nonModKey);
              }
              else if (!m_hasAltMod && !m_hasCtrlMod && m_hasShiftMod && m_hasWinMod)
              {
                  RegisterHotKey(ModifierKeys.Shift | ModifierKeys.Win, m_nonModKey);
              }
              else if (m_hasAltMod && !m_hasCtrlMod && !m_hasShiftMod && !m_hasWinMod)
              {
                  RegisterHotKey(ModifierKeys.Alt, m_nonModKey);
              }
              else if (!m_hasAltMod && m_hasCtrlMod && !m_hasShiftMod && !m_hasWinMod)
              {
                  RegisterHotKey(ModifierKeys.Control, m_nonModKey);
              }
              else if (!m_hasAltMod && !m_hasCtrlMod && m_hasShiftMod && !m_hasWinMod)
              {
                  RegisterHotKey(ModifierKeys.Shift, m_nonModKey);
              }
              else if (!m_hasAltMod && !m_hasCtrlMod && !m_hasShiftMod && m_hasWinMod)
              {
                  RegisterHotKey(ModifierKeys.Win, m_nonModKey);
              }
              else if (!m_hasAltMod && !m_hasCtrlMod && !m_hasShiftMod && !m_hasWinMod)
              {
                  RegisterHotKey(ModifierKeys.None, m_nonModKey);
              }
          }
          else
          {
              throw new Exception("Non-modifier key not specified");
          }

      }

      // Returns the string representation of the Modifier key
      private string getModifierName(ModifierKeys modifier)
      {
          return Enum.GetName(typeof(ModifierKeys), modifier);
      }

      // Returns the string representation of the Keys
      private string getKeyName(Keys key) 
      {
          return Enum.GetName(typeof(Keys), key);
      }

      // returns the enum counterpart of a key name
      private Keys getKeyEnumValue(string key)
      {
          return (Keys)Enum.Parse(typeof(Keys), key, true);
      }

      // returns the enum counterpart of a modifier name
      private ModifierKeys getModifierEnumValue(string modifier)
      {
          return (ModifierKeys)Enum.Parse(typeof(ModifierKeys), modifier, true);
      }

      // Represents the window that is used internally to get the messages.
      private class Window : NativeWindow, IDisposable
      {
          /// <summary>
          /// Windows message number posted when a registered hot key is pressed.
          /// </summary>
          private static int WM_HOTKEY = 0x0312;

          public Window()
          {
              // create the handle for the window.
              this.CreateHandle(new CreateParams { Caption = "" });
          }

          // override the default WndProc to listen to WM_HOTKEY
          protected override void WndProc(ref Message m)
          {
              // Default processing runs first for every message; the hot-key check only adds the
              // event on top.
              base.WndProc(ref m);

              // check if we got a hot key pressed.
              if (m.Msg == WM_HOTKEY)
              {
                  // get the keys and modifiers.
                  Keys key = (Keys)(((int)m.LParam >> 16) & 0xFFFF);
                  // WM_HOTKEY packs the modifiers into the low 16 bits of lParam and the
                  // virtual-key code into the high 16 bits; for Ctrl+F5 the high half is 0x74, the
                  // code for F5.
                  ModifierKeys modifier = (ModifierKeys)((int)m.LParam & 0xFFFF);

                  // call the delegate
                  if (KeyPressed != null)
                  {
                      KeyPressed(this, new KeyPressedEventArgs(modifier, key));
                  }
              }
          }
          /// <summary>
          /// Only the hook's constructor subscribes to this event.
          /// </summary>
          public event EventHandler<KeyPressedEventArgs> KeyPressed;


          #region IDisposable Members

          public void Dispose()
          {
              // Released rather than destroyed: Mono can't destroy a window that belongs to no control.
              this.ReleaseHandle();
          }

          #endregion
      }

      #region IDisposable Members
      /// <summary>
      /// Fired with the hook as sender for each WM_HOTKEY the inner window receives; the arguments
      /// carry no id, only the modifier and key.
      /// </summary>
      public event EventHandler<KeyPressedEventArgs> KeyPressed;

      /// <summary>
      /// Ids are unregistered while the window handle is still valid, because releasing the window
      /// first would leave UnregisterHotKey without the handle they were registered under. Return
      /// values are ignored, so ids that never registered are passed over silently.
      /// </summary>
      public void Dispose()
      {
          // unregister all the registered hot keys.
          for (int i = _currentId; i > 0; i--)
          {
              UnregisterHotKey(_window.Handle, i);
          }

          // dispose the inner native window.
          _window.Dispose();
      }

      #endregion
  }

  /// <summary>
  /// Carries the decoded modifier and key of one hot-key press; its constructor is internal, so
  /// only this assembly creates instances.
  /// </summary>
  public class KeyPressedEventArgs : EventArgs
  {
      private ModifierKeys _modifier;
      private Keys _key;
      internal KeyPressedEventArgs(ModifierKeys modifier, Keys key)
      {
          _modifier = modifier;
          _key = key;
      }

      public ModifierKeys Modifier
      {
          get { return _modifier; }
      }

      public Keys Key
      {
          get { return _key; }
      }
  }
}
