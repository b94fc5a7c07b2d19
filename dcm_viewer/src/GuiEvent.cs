/*
 * Bundles one mouse or keyboard event from a Windows Forms control into a plain record: its kind,
 * time, sender and raw arguments, plus copied mouse position, button, click count, wheel delta,
 * key data and a drag offset. Each constructor fills only the fields its argument type carries and
 * leaves the rest at default values. add merges another record's counts and offsets into this one,
 * so successive events can be accumulated.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace dcm_viewer {
	internal class GuiEvent {

		public enum Kind { MouseDown, MouseMove, MouseUp, MouseWheel, PrevKeyDown, KeyDown };

		//****************************************************************************
		public Kind kind;

		public DateTime dt;

		public object sender;
		public EventArgs e;

		public Point ptMouse;
		public MouseButtons mbtn;
		public int iClicks;
		public int iDelta;

		public Keys keyData;

		/// <summary>
		/// Offsets supplied by the caller; only the first and fourth constructors set them, so the
		/// others leave both at zero.
		/// </summary>
		public int iXDiff;
		public int iYDiff;

		/// <summary>
		/// Flag passed in by the caller; it stays false in constructors that don't take it.
		/// </summary>
		public bool isStopped;


		public GuiEvent(Kind kindArg,
				DateTime dtArg,
				object senderArg,
				EventArgs eArg,
				Point ptMouseArg,
				MouseButtons mbtnArg,
				int iClicksArg,
				int iDeltaArg,
				Keys keyDataArg,
				int iXDiffArg,
				int iYDiffArg,
				Boolean isStoppedArg) {

			kind = kindArg;

			dt = dtArg;
			sender = senderArg;
			e = eArg;

			ptMouse = ptMouseArg;
			mbtn = mbtnArg;;
			iClicks = iClicksArg;
			iDelta = iDeltaArg;

			keyData = keyDataArg;

			iXDiff = iXDiffArg;
			iYDiff = iYDiffArg;

			isStopped = isStoppedArg;
		}



		public GuiEvent(Kind kindArg,
				DateTime dtArg,
				object senderArg,
				EventArgs eArg) {
			kind = kindArg;

			dt = dtArg;
			sender = senderArg;
			e = eArg;
		}



		//Mouse系
		public GuiEvent(Kind kindArg,
				DateTime dtArg,
				object senderArg,
				MouseEventArgs eArg,
				Keys keyDataArg) {

			kind = kindArg;

			dt = dtArg;
			sender = senderArg;
			e = eArg;

			// Copies mouse data out of the arguments; a null eArg would throw here.
			ptMouse = eArg.Location;
			mbtn = eArg.Button;;
			iClicks = eArg.Clicks;
			iDelta = eArg.Delta;

			keyData = keyDataArg;
		}




		public GuiEvent(Kind kindArg,
				DateTime dtArg,
				object senderArg,
				MouseEventArgs eArg,
				Keys keyDataArg,
				int iDiffXArg,
				int iDiffYArg,
				Boolean isStoppedArg) {

			kind = kindArg;

			dt = dtArg;
			sender = senderArg;
			e = eArg;

			ptMouse = eArg.Location;
			mbtn = eArg.Button;;
			iClicks = eArg.Clicks;
			iDelta = eArg.Delta;

			keyData = keyDataArg; 

			iXDiff = iDiffXArg;
			iYDiff = iDiffYArg;

			isStopped = isStoppedArg;

		}





		public GuiEvent(Kind kindArg,
				DateTime dtArg,
				object senderArg,
				KeyEventArgs eArg){
			kind = kindArg;

			dt = dtArg;
			sender = senderArg;
			e = eArg;


			//eArg -> this
			keyData = eArg.KeyData;

		
		}





		public GuiEvent(Kind kindArg,
				DateTime dtArg,
				object senderArg,
				PreviewKeyDownEventArgs eArg) {


			kind = kindArg;

			dt = dtArg;
			sender = senderArg;
			e = eArg;

			//eArg -> this
			keyData = eArg.KeyData;



		}



		//********************************************************************************************************
		public void add(GuiEvent guiArg) {
			// Sums counts, wheel deltas and offsets, so deltas of 120 and 120 give 240; kind,
			// time, position and keys stay those of this event.
			iClicks += guiArg.iClicks;
			iDelta += guiArg.iDelta;
			iXDiff += guiArg.iXDiff;
			iYDiff += guiArg.iYDiff;
		}

	}//class
}
