/*
 * Adds the shape given through CreateShapeContext to the model and selects it, and on undo removes
 * it again; SetContext must run before Execute because both steps use the stored shape.
 */
using System.Collections.Generic;
using ImageEditor.Shapes;

namespace ImageEditor.Commands {
    internal class CreateShape : Command {
        private Shape _shape;
        public CreateShape(View view) : base(view, UndoOptions.AddToStack) {

        }

        #region Command Members

        public override void SetContext(ICommandContext context) {
            CreateShapeContext ctx = context as CreateShapeContext;
            _shape = ctx.Shape;
        }

        protected override void Execute() {
            _model.Shapes.Add(_shape);
            // Repaints the old selection so its markers vanish before the new shape takes over the
            // selection.
            if (_view.SelectedShape != null)
                _view.Invalidate(_view.SelectedShape);
            _view.SelectedShape = _shape;
            _view.Invalidate(_shape);
        }

        protected override void Unexecute() {
            _model.Shapes.Remove(_shape);
            // Clears the selection only if it still points at the removed shape; the shape's area
            // is repainted either way.
            if (_view.SelectedShape == _shape)
                _view.SelectedShape = null;
            _view.Invalidate(_shape);
        }
        #endregion
    }

    internal class CreateShapeContext : ICommandContext {
        public Shape Shape {
            get;
            set;
        }
    }
}
