/*
 * Reports whether a key is physically held down at call time, using the Windows asynchronous key
 * state.
 */
using System;
using System.Runtime.InteropServices;

namespace IXRANEX.GUI
{
	public static class Keyboard
	{
		[DllImport("user32.dll", CharSet = CharSet.Auto, ExactSpelling = true)]
		static extern UInt16 GetAsyncKeyState(int keyCode);

		public static bool GetKeyState(System.Windows.Forms.Keys key) 
		{
			UInt16 keyState = GetAsyncKeyState((int)key);

      // Bit 0x8000 set means down now.
      if ((keyState & 0x8000) != 0) 
      {
        return true;
      }
		  return false;
		}


	}
}
