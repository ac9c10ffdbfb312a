// Plain stand-in for Android (Mono.Android), which cannot run here: just what the app calls,
// plus the main thread's queue (Looper) that the launcher runs. StartActivity prints the intent
// it gets, where Android would open the activity or share sheet.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.Content;
using Android.Content.PM;
using Android.OS;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
    }

    public class Application : Context
    {
        public static Context Context { get; } = new Application();
    }

    public class Activity : Context
    {
        public Context ApplicationContext => Application.Context;
        public bool IsFinishing { get; private set; }

        protected virtual void OnCreate(Bundle savedInstanceState) { }

        public virtual void OnBackPressed() => Finish();

        public void Finish() => IsFinishing = true;
    }
}

namespace Android.Content
{
    public class Context
    {
        public void StartActivity(Intent intent) => Console.WriteLine($"start activity: {intent}");
    }

    [Flags]
    public enum ActivityFlags { NewTask = 0x10000000 }

    public class Intent
    {
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string ExtraText = "android.intent.extra.TEXT";
        public const string ExtraTitle = "android.intent.extra.TITLE";
        public const string ExtraIntent = "android.intent.extra.INTENT";

        readonly Dictionary<string, object> extras = new Dictionary<string, object>();
        string type;
        ActivityFlags flags;

        public Intent(string action)
        {
            Action = action;
        }

        public string Action { get; }

        public Intent SetType(string type)
        {
            this.type = type;
            return this;
        }

        public Intent SetFlags(ActivityFlags flags)
        {
            this.flags = flags;
            return this;
        }

        public Intent PutExtra(string name, string value)
        {
            extras[name] = value;
            return this;
        }

        public static Intent CreateChooser(Intent target, string title)
        {
            var chooser = new Intent(ActionChooser);
            chooser.extras[ExtraIntent] = target;
            chooser.extras[ExtraTitle] = title;
            return chooser;
        }

        /// <summary>
        /// Unlike Android's Intent, whose text only notes that extras exist, this lists every extra
        /// by key, so a chooser shows its nested target intent in full.
        /// </summary>
        public override string ToString() =>
            $"{{action {Action}, type {type}, flags {flags}, extras {{{string.Join(", ", extras.Select(extra => $"{extra.Key}: {extra.Value}"))}}}}}";
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges { Orientation = 0x80 }

    public enum ScreenOrientation { Portrait = 1 }
}

namespace Android.OS
{
    public class Bundle { }

    // The main thread: actions and await continuations queue here, and the launcher runs them
    // until the queue is empty and no async void method is still running.
    public class Looper : SynchronizationContext
    {
        public static readonly Looper MainLooper = new Looper();
        readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        int running;

        public void Post(Action action) => queue.Add(action);

        public override void Post(SendOrPostCallback callback, object state) => Post(() => callback(state));

        public override void OperationStarted() => Interlocked.Increment(ref running);

        public override void OperationCompleted() => Interlocked.Decrement(ref running);

        public void RunUntilIdle()
        {
            var caller = Current;
            SetSynchronizationContext(this);
            while (queue.Count > 0 || running > 0)
            {
                try
                {
                    queue.Take()();
                }
                catch (Exception e)
                {
                    // An exception from a queued action is printed and the loop goes on, where on
                    // Android an uncaught exception on the main thread ends the app.
                    Console.WriteLine($"exception: {e}");
                }
            }
            SetSynchronizationContext(caller);
        }
    }
}

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Assembly)]
    public class ResourceDesignerAttribute : Attribute
    {
        public ResourceDesignerAttribute(string fullName) { }

        public bool IsApplication { get; set; }
    }
}

namespace Android.Views
{
    public class View { }
}
