/*
 * Each alignment command turns the current selection into a TextAlignmentContext and hands it to
 * the controller as a SetTextAlignment request, which keeps the shape's previous alignment for
 * undo. The Left, Center and Right subclasses only fix the alignment value. Each also has a
 * factory marked WatcherFactory that builds an AlignTextWatcher for that same value, so the
 * watcher's checked and enabled answers follow the selected text shape.
 */
using ImageEditor.Shapes;

namespace ImageEditor.Commands {
    internal class AlignText : Command {
        private TextBased.TextAlignment _alignment;

        public AlignText(View view, TextBased.TextAlignment alignment) : base(view, UndoOptions.DontAddToStack) {
            _alignment = alignment;
        }

        #region Command Members

        protected override void Execute() {
            TextAlignmentContext context = new TextAlignmentContext();
            context.Alignment = _alignment;
            // The as-cast gives null when the selection is not a TextBased shape; IsEnabled below
            // returns true only for a TextBased selection.
            context.Shape = _view.SelectedShape as TextBased;
            _view.Controller.Execute(typeof(SetTextAlignment), context);
        }

        #endregion
    }

    internal class LeftAlignText : AlignText {
        public LeftAlignText(View view) : base(view, TextBased.TextAlignment.Left) {
        }

        [WatcherFactory]
        public static StateWatcher CreateStateWatcher() {
            return new AlignTextWatcher(TextBased.TextAlignment.Left);
        }
    }

    internal class CenterAlignText : AlignText {
        public CenterAlignText(View view) : base(view, TextBased.TextAlignment.Center) {
        }

        [WatcherFactory]
        public static StateWatcher CreateStateWatcher() {
            return new AlignTextWatcher(TextBased.TextAlignment.Center);
        }
    }

    internal class RightAlignText : AlignText {
        public RightAlignText(View view) : base(view, TextBased.TextAlignment.Right) {
        }

        [WatcherFactory]
        public static StateWatcher CreateStateWatcher() {
            return new AlignTextWatcher(TextBased.TextAlignment.Right);
        }
    }

    internal class AlignTextWatcher : StateWatcher {
        private TextBased.TextAlignment _alignment;

        public AlignTextWatcher(TextBased.TextAlignment alignment) {
            _alignment = alignment;
        }

        protected override bool IsChecked() {
            // Checked only when a text shape is selected and its alignment equals this watcher's
            // value, so at most one of the three watchers reports checked.
            return (View.SelectedShape is TextBased) && ((TextBased)View.SelectedShape).Alignment == _alignment;
        }

        protected override bool IsEnabled() {
            return View.SelectedShape is TextBased;
        }
    }
}
