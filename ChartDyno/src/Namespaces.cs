// Namespaces that DynoChart.cs imports and that hold nothing yet. Nevron.System and
// Nevron.Graphics are declared here, not in the charting stand-in, where they would shadow
// System and Graphics inside its own namespaces.
namespace ChartDyno.Utilities { }
namespace ChartDyno.Views { }
namespace ChartDyno.Views.ViewModel { }
namespace ChartDyno.BackgroundWorks { }
namespace Nevron.System { }
namespace Nevron.Graphics { }
