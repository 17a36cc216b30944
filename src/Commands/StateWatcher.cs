/*
 * Tracks whether a UI element should be enabled and checked by polling on every Application.Idle.
 * Update asks the overridable IsEnabled and IsChecked, forces both results to false while the
 * model has no image, and raises EnabledChanged or CheckedChanged only when a value actually
 * flips. Subclasses override just those two predicates.
 */
using System; 
using System.Collections.Generic;
using System.Windows.Forms;

namespace ImageEditor.Commands 
{
    class StateWatcher
    {
        public StateWatcher()
        {
            // These starting values differ from the no-image result for Enabled, so the first idle
            // with no image flips Enabled to false and raises EnabledChanged(false).
            Enabled = true;
            Checked = false;
            // The handler reads View.Model, so View must be assigned before the first idle event.
            Application.Idle += 
                (s, a) => Update();
        }
        public View View
        {
            get;
            set;
        }
        protected Model Model
        {
            get
            {
                return View.Model;
            }
        }

        public delegate void EnabledChangedDelegate(bool enabled);
        EnabledChangedDelegate _enabledChanged;

        public event 
            EnabledChangedDelegate EnabledChanged
        {
            add
            {
                // Combine and Remove return new delegates, so the handlers form one chain;
                // removing a handler that was never added leaves the chain unchanged.
                _enabledChanged = (EnabledChangedDelegate)
                    Delegate.Combine(_enabledChanged, value);
            }
            remove
            {
                _enabledChanged = (EnabledChangedDelegate)
                    Delegate.Remove(_enabledChanged, value);
            }
        }

        public delegate void CheckedChangedDelegate(bool check);
        CheckedChangedDelegate _checkedChanged;
        public event CheckedChangedDelegate CheckedChanged
        {
            add
            {
                _checkedChanged = (CheckedChangedDelegate)
                    Delegate.Combine(_checkedChanged, value);
            }
            remove
            {
                _checkedChanged = (CheckedChangedDelegate)
                    Delegate.Remove(_checkedChanged, value);
            }
        }
        public bool Enabled 
        { 
            get; 
            private set; 
        }
        public bool Checked 
        { 
            get; 
            private set; 
        }

        public void Update()
        {
            // Because && short-circuits, IsEnabled is never called while there is no image.
            bool isEnabled = Model.Image != null && IsEnabled();
            if (isEnabled != Enabled)
            {
                Enabled = isEnabled;
                if (_enabledChanged != null)
                {
                    _enabledChanged(isEnabled);
                }
            }
            bool isChecked = Model.Image != null && IsChecked();
            if (isChecked != Checked)
            {
                Checked = isChecked;
                if (_checkedChanged != null)
                {
                    _checkedChanged(isChecked);
                }
            }
        }
        protected virtual bool IsEnabled()
        {
            return true;
        }
        protected virtual bool IsChecked()
        {
            return false; 
        }
    }
}
