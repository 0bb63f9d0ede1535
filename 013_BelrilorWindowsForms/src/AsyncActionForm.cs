using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;

using System.ComponentModel;
using System.Threading;

namespace Belrilor.Windows.Forms
{
    /// <summary>
    /// This class represents a modal wait form with a running progress indicator.
    /// The form runs the given action asynchronously. Until the action is finished the
    /// form will be displayed.
    /// </summary>
    public class AsyncActionForm : Form
    {
        /// <summary>
        /// The action receives a state object whose Message changes are mirrored into the label.
        /// </summary>
        private Action<AsynActionState> _action;
        /// <summary>
        /// When true, exceptions from the action are stored in ActionException instead of
        /// propagating.
        /// </summary>
        private bool _catchException;
        private ManualResetEvent _actionFinished;
        private DateTime _actionInit;

        private IContainer components;
        private AsyncActionRunningControl loadingCircle1;
        private Label mLabelMessage;
        private System.Windows.Forms.Timer mTimerCheckActionFinished;

        /// <summary>
        /// Default contructor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private AsyncActionForm()
        {
            this.InitializeComponent();
            this.Message = String.Empty;
            this.ActionException = null;
            _action = null;
            _catchException = false;
        }

        /// <summary>
        /// Contructor.
        /// </summary>
        /// <param name="message">The message to display.</param>
        /// <param name="action">The action to execute.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AsyncActionForm(String message, Action action)
            : this(message, (state) => action(), true)
        {
        }

        /// <summary>
        /// Contructor.
        /// </summary>
        /// <param name="message">The message to display.</param>
        /// <param name="action">The action to execute.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AsyncActionForm(String message, Action<AsynActionState> action)
            : this(message, action, true)
        {

        }

        /// <summary>
        /// Contructor.
        /// </summary>
        /// <param name="message">The message to display.</param>
        /// <param name="action">The action to execute.</param>
        /// <param name="catchException">
        ///     Define if exceptions thrown by the executed action should be catch
        ///     It is possible to read the exception trough ActionException.
        /// </param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AsyncActionForm(String message, Action<AsynActionState> action, bool catchException)
            : this()
        {
            // The message is applied to the label after InitializeComponent in the private
            // constructor has created it.
            this.Message = message;
            _action = action;
            _catchException = catchException;
            this.ActionException = null;
        }

        /// <summary>
        /// The exception thrown by the action or null if no exception was thrown.
        /// </summary>
        public Exception ActionException
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set;
        }

        /// <summary>
        /// Gets or sets the message.
        /// </summary>
        public String Message
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.mLabelMessage.Text;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Messages can arrive from the action after the form closed. These are ignored
                // once the form is disposed, and null is shown as an empty text.
                if (this.IsDisposed == false)
                {
                    if (this.mLabelMessage != null)
                    {
                        this.mLabelMessage.Text = value ?? String.Empty;
                    }
                }
            }
        }

        /// <summary>
        /// Called when the form is shown.
        /// </summary>
        /// <param name="c">The sender.</param>
        /// <param name="e">The parameters.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnAsyncActionFormLoad(Object c, EventArgs e)
        {
            _actionInit = DateTime.Now;

            // Capture cultures
            Thread _testCulture = Thread.CurrentThread;
            System.Globalization.CultureInfo toCultureInfo = _testCulture.CurrentCulture;
            System.Globalization.CultureInfo toUICulture = _testCulture.CurrentUICulture;

            // This is a manual-reset event, so once set it stays signalled. A completion that
            // happens before the first timer tick is still seen.
            _actionFinished = new ManualResetEvent(false);
            mTimerCheckActionFinished.Start();

            Action actionOnThread = () =>
            {
                AsynActionState StateObject = new AsynActionState() { Message = this.Message };

                // Thread pool threads do not take the culture of the thread that queued them.
                // Copying the captured cultures makes the action format and look up resources the
                // way the UI thread does.
                System.Threading.Thread.CurrentThread.CurrentCulture = toCultureInfo;
                System.Threading.Thread.CurrentThread.CurrentUICulture = toUICulture;

                StateObject.PropertyChanged += OnStateObjectPropertyChanged;

                try
                {
                    _action.Invoke(StateObject);
                }
                catch (Exception ex)
                {
                    // With catching disabled the timer throws the exception again on the UI
                    // thread once it has closed the form; thrown here, on a pool thread, it
                    // would end the process.
                    this.ActionException = ex;
                }
                finally
                {
                    // The handler is detached even on failure, so later changes to the state
                    // object no longer reach this form.
                    StateObject.PropertyChanged -= OnStateObjectPropertyChanged;
                }

                _actionFinished.Set();
            };

            this.Cursor = Cursors.WaitCursor;
            // The cursor is set before queuing, so it is already in place if the action finishes
            // at once. The timer resets it.
            System.Threading.ThreadPool.QueueUserWorkItem((state) => actionOnThread());
        }

        /// <summary>
        /// Called, when the action state property has changed.
        /// Updates the displayed message.
        /// </summary>
        /// <param name="c">The sender - the action state.</param>
        /// <param name="e">The parameters.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnStateObjectPropertyChanged(Object c, PropertyChangedEventArgs e)
        {
            var StateObject = c as AsynActionState;

            if (StateObject != null)
            {
                if (this.InvokeRequired)
                {
                    // BeginInvoke posts the call without waiting, so the action's thread does not
                    // wait on the UI and updates keep their order. The
                    // re-entered call then takes the else branch.
                    this.BeginInvoke(new PropertyChangedEventHandler(OnStateObjectPropertyChanged), new object[] { c, e });
                }
                else
                {
                    this.Message = StateObject.Message;
                }
            }
        }

        /// <summary>
        /// Called when the timer ticks.
        /// </summary>
        /// <param name="c">The sender.</param>
        /// <param name="e">The parameters.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnTimerCheckActionFinished_Tick(Object c, EventArgs e)
        {
            // A zero timeout polls without blocking the UI thread. With the 200 ms interval, the
            // form closes up to about 200 ms after the action ends.
            if (_actionFinished.WaitOne(0))
            {
                this.Cursor = Cursors.Default;
                mTimerCheckActionFinished.Stop();

                // Abort means an exception was caught and is available through ActionException.
                this.DialogResult = (this.ActionException == null) ? DialogResult.OK : DialogResult.Abort;

                this.Close();
                if (!_catchException && this.ActionException != null)
                {
                    ExceptionDispatchInfo.Capture(this.ActionException).Throw();
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and arranges the controls of the form.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AsyncActionForm));
            this.mLabelMessage = new System.Windows.Forms.Label();
            this.mTimerCheckActionFinished = new System.Windows.Forms.Timer(this.components);
            this.loadingCircle1 = new AsyncActionRunningControl();
            this.SuspendLayout();
            // 
            // mLabelMessage
            // 
            resources.ApplyResources(this.mLabelMessage, "mLabelMessage");
            this.mLabelMessage.Name = "mLabelMessage";
            // 
            // mTimerCheckActionFinished
            // 
            this.mTimerCheckActionFinished.Interval = 200;
            this.mTimerCheckActionFinished.Tick += new System.EventHandler(this.OnTimerCheckActionFinished_Tick);
            // 
            // loadingCircle1
            // 
            this.loadingCircle1.Active = true;
            this.loadingCircle1.Color = System.Drawing.Color.DarkGray;
            this.loadingCircle1.InnerCircleRadius = 8;
            resources.ApplyResources(this.loadingCircle1, "loadingCircle1");
            this.loadingCircle1.Name = "loadingCircle1";
            this.loadingCircle1.NumberSpoke = 24;
            this.loadingCircle1.OuterCircleRadius = 9;
            this.loadingCircle1.RotationSpeed = 100;
            this.loadingCircle1.SpokeThickness = 4;
            this.loadingCircle1.StylePreset = AsyncActionRunningControl.VisualStyle.IE7;
            // 
            // AsyncActionForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.mLabelMessage);
            this.Controls.Add(this.loadingCircle1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AsyncActionForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Shown += new System.EventHandler(this.OnAsyncActionFormLoad);
            this.ResumeLayout(false);
        }
    }
}
