using System.Runtime.CompilerServices;

// The view models are internal: the panel's views create them, and the tests create them as the views do.
[assembly: InternalsVisibleTo("InstrumentPanel.Tests")]
// The host hands the current method to AutoSamplerViewModel.StoreMethodDataReference when an acquisition starts.
[assembly: InternalsVisibleTo("ElanHost")]
