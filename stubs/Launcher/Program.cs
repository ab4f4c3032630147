// Android's part of the start, on the stand-in device: the app's process gets its own folder (the
// first argument, else "phone" beside this program) and MainActivity is started.
using System;
using System.IO;
using Android.StandIn;
using obdebex.Droid;

string home = args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "phone");
Phone.Start(typeof(MainActivity), home);
