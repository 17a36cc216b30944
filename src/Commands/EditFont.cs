using System.Drawing;
using System.Windows.Forms;

namespace ImageEditor.Commands
{
	[StateWatcher(typeof(TextBasedWatcher))]
	class EditFont : Command
	{
		/// <summary>
		/// Not added to the undo stack itself; the SetFont command it runs carries the undo.
		/// </summary>
		public EditFont(View view) : base(view, UndoOptions.DontAddToStack)
		{
		}

		protected override void Execute()
		{
			// Get the selected shape
			var shape = _view.SelectedShape as Shapes.TextBased;

			// Create the font dialog and default it to the shaoe's current font
			var dlg = new FontDialog() { FontMustExist = true, ShowApply = false, Font = shape.Font };

			// If the user selects a new font, update the shape
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				// Only an OK result runs SetFont, so cancelling the dialog leaves the shape and
				// undo history unchanged.
				var context = new SetFontContext { Shape = shape, NewFont = dlg.Font };
				_view.Controller.Execute(typeof(SetFont), context);
			}
		}
	}
}
