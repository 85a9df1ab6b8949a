/*
 * Holds fourteen bool flags and one int as bindable state for views. Each public property is
 * backed by a private field, and each setter writes that field and then calls OnPropertyChanged
 * with the property's own name. The class shares no other state and does no validation, so it is
 * just a notifier: callers assign values and subscribers to PropertyChanged react to them.
 */
namespace SJ_FreeSoft_Main
{
    public class USER_CONTROL : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// No constructor sets these fields, so the bools start false and _r_if starts at 0 until a
        /// setter runs.
        /// </summary>
        private bool _r_connect;
        private bool _r_target;
        private bool _r_busy_sj_m;
        private bool _r_busy_sj_s;
        private bool _r_busy_app;
        private bool _r_wait_app;
        private bool _r_progress;
        private bool _r_archive;
        private bool _r_large;
        private bool _r_meas;
        private bool _r_length;
        private bool _r_stylus;
        private bool _r_memory;
        private int _r_if;
        private bool _r_target_inv;

        public bool r_connect
        {
            get { return _r_connect;  }

            set
            {
                // The field is written before notifying, so a handler that reads r_connect when
                // the event fires sees the new value; in the reverse order it would read the old
                // one.
                _r_connect = value;
                // The string must match the property name exactly, because bound listeners match
                // on it; a mismatch raises the event but leaves the binding un-refreshed.
                OnPropertyChanged("r_connect");
            }
        }

        public bool r_target
        {
            get { return _r_target; }

            set
            {
                _r_target = value;
                OnPropertyChanged("r_target");
            }
        }

        public bool r_busy_sj_m
        {
            get { return _r_busy_sj_m; }

            set
            {
                // No equality check comes before the notification, so assigning the value already
                // held still raises PropertyChanged; every setter in the class behaves this way.
                _r_busy_sj_m = value;
                OnPropertyChanged("r_busy_sj_m");
            }
        }

        public bool r_busy_sj_s
        {
            get { return _r_busy_sj_s; }

            set
            {
                _r_busy_sj_s = value;
                OnPropertyChanged("r_busy_sj_s");
            }
        }

        public bool r_busy_app
        {
            get { return _r_busy_app; }

            set
            {
                _r_busy_app = value;
                OnPropertyChanged("r_busy_app");
            }
        }

        public bool r_wait_app
        {
            get { return _r_wait_app; }

            set
            {
                _r_wait_app = value;
                OnPropertyChanged("r_wait_app");
            }
        }


        public bool r_progress
        {
            get { return _r_progress; }

            set
            {
                _r_progress = value;
                OnPropertyChanged("r_progress");
            }
        }

        public bool r_archive
        {
            get { return _r_archive; }

            set
            {
                _r_archive = value;
                OnPropertyChanged("r_archive");
            }
        }

        public bool r_large
        {
            get { return _r_large; }

            set
            {
                _r_large = value;
                OnPropertyChanged("r_large");
            }
        }

        public bool r_meas
        {
            get { return _r_meas; }

            set
            {
                _r_meas = value;
                OnPropertyChanged("r_meas");
            }
        }

        public bool r_length
        {
            get { return _r_length; }

            set
            {
                _r_length = value;
                OnPropertyChanged("r_length");
            }
        }

        public bool r_stylus
        {
            get { return _r_stylus; }

            set
            {
                _r_stylus = value;
                OnPropertyChanged("r_stylus");
            }
        }

        public bool r_memory
        {
            get { return _r_memory; }

            set
            {
                _r_memory = value;
                OnPropertyChanged("r_memory");
            }
        }

        /// <summary>
        /// This is the only non-bool property; any int, including negatives, is stored and
        /// announced unchanged.
        /// </summary>
        public int r_if
        {
            get { return _r_if; }

            set
            {
                _r_if = value;
                OnPropertyChanged("r_if");
            }
        }

        public bool r_target_inv
        {
            get { return _r_target_inv; }

            set
            {
                _r_target_inv = value;
                OnPropertyChanged("r_target_inv");
            }
        }

        /// <summary>
        /// Subscribers receive this instance as sender and event args carrying the changed
        /// property's name.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string name)
        {
            // With no subscribers attached, the event is null, and this check skips the call
            // instead of throwing NullReferenceException.
            if ( this.PropertyChanged != null)
                PropertyChanged(  this,  new System.ComponentModel.PropertyChangedEventArgs(name)  );
        }
    }
}
