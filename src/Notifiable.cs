/*
 * Wraps a value and raises ValueChanged when the setter stores a different one, so controls bound
 * to Value through BindTo follow it. NotifiableBool adds ReverseValue, the negation of Value. A
 * ValueChanged handler keeps ReverseValue in step and raises ReverseValueChanged, so a binding to
 * either property can be refreshed.
 */
using System;
using System.Windows.Forms;

namespace xAnime
{
    public class Notifiable<T>
    {
        private T value;


        public Notifiable()
        {
            this.value = default(T);
        }

        public Notifiable(T value)
        {
            this.value = value;
        }


        public event EventHandler ValueChanged;

        public T Value
        {
            get { return this.value; }

            set
            {
                bool hasValueChanged;
                // Null needs its own branch because Equals cannot be called on it. Setting true
                // over true raises nothing, while true to false raises ValueChanged once.
                if (this.value == null)
                    hasValueChanged = (value != null);
                else
                    hasValueChanged = !this.value.Equals(value);

                this.value = value;

                if (hasValueChanged) { NotifyChanges(); }
            }
        }


        public void NotifyChanges()
        {
            // EventArgs is passed as null, so handlers must not read it.
            if (this.ValueChanged != null) { this.ValueChanged(this, null); }
        }



        public override bool Equals(object obj)
        {
            // Another wrapper is compared by the value it holds.
            Notifiable<T> other = obj as Notifiable<T>;
            // A non-wrapper argument is compared straight against the held value, so a wrapper
            // holding 5 equals both 5 and another wrapper holding 5.
            return (object.Equals(this.value, other != null ? other.value : obj));
        }
        public override string ToString()
        {
            return (this.value == null ? "" : this.value.ToString());
        }

        public override int GetHashCode()
        {
            return this.value == null ? 0 : this.value.GetHashCode();
        }


        public static implicit operator T(Notifiable<T> n) { return n.Value; }

        public void BindTo(Control control, string controlProperty)
        {
            control.DataBindings.Add(controlProperty, this, "Value");
        }
    }





    public class NotifiableBool : Notifiable<bool>
    {
        private bool disablemode = false;


        public bool ReverseValue
        {
            get
            {
                return (!Value);
            }

            set
            {
                this.reverseValue = value;
                // Setting ReverseValue to true sets Value to false. If that changes it, the
                // handler sets ReverseValue to true again, which finds Value unchanged and stops,
                // so ReverseValueChanged is raised twice.
                this.Value = (!value);
                // Lets a binding to ReverseValue follow, as Mono refreshes only the changed property.
                if (this.ReverseValueChanged != null) { this.ReverseValueChanged(this, null); }
            }
        }

        public event EventHandler ReverseValueChanged;

        private bool reverseValue;



        public NotifiableBool()
            : base()
        {
            this.ValueChanged += new EventHandler(this.NotifiableBool_ValueChanged);
        }

        public NotifiableBool(bool DefaultValue)
            : base(DefaultValue)
        {
            // The base constructor already stored DefaultValue, so this assignment raises no
            // event; the handler is attached only afterwards.
            this.Value = DefaultValue;
            this.ValueChanged += new EventHandler(this.NotifiableBool_ValueChanged);

            this.disablemode = DefaultValue;
        }


        private void NotifiableBool_ValueChanged(object sender, EventArgs e)
        {
            this.ReverseValue = (!this.Value);
        }
        public void BindToControlEnabling(Control control, bool reverse)
        {
            this.reverseValue = !this.Value;

            // Binding Enabled to ReverseValue enables the control while Value is false.
            if (!reverse)
                control.DataBindings.Add("Enabled", this, "Value");
            else
                control.DataBindings.Add("Enabled", this, "ReverseValue");
        }
        public void BindTo(Control control, string controlProperty, bool reverse)
        {
            this.reverseValue = !this.Value;

            if (!reverse)
                control.DataBindings.Add(controlProperty, this, "Value");
            else
                control.DataBindings.Add(controlProperty, this, "ReverseValue");
        }


    }




}
