/*
 * Steps a shared frame index back and forth over four frames and maps the current index to a
 * matching status bitmap and tray icon. init must run before incAnimate, and both getters read
 * whatever index incAnimate last left.
 */
using System.Drawing;
using VncGuiApp.Properties;

namespace VncGuiApp
{
	class Animation
	{
		// Constant
		private const int animation_images = 4;

		// Variables
		private static int animation_count;
		private static int animation_direction;

		public static int init()
		{
			animation_count = 0;
			// Without this call the direction stays at its default of 0, so incAnimate would never
			// move the frame.
			animation_direction = 1;

			return 0;
		}

		public static  int incAnimate()
		{
			animation_count = animation_count + animation_direction;
			// Reversing at either end makes the index bounce: starting at 0 it runs 1, 2, 3, then
			// 2, 1, 0, and stays within 0 to 3.
			if ((animation_count == 0) || (animation_count == animation_images - 1)) {
				animation_direction = -animation_direction;
			}

			return 0;
		}

		public static Bitmap getPicture()
		{
			switch(animation_count) {
				case 0	:
					return Resources.connectStatus1;

				case 1	:
					return Resources.connectStatus2;

				case 2	:
					return Resources.connectStatus3;

				case 3	:
					return Resources.connectStatus4;

				default	:
					return null;
			}
		}

		public static Icon getIcon()
		{
			switch(animation_count) {
				case 0	:
					return Resources.gray1;

				case 1	:
					return Resources.gray2;

				case 2	:
					return Resources.gray3;

				case 3	:
					return Resources.gray4;

				default	:
					return null;
			}
		}
	}
}
