// Stand-in for the Stores.Billing plug-in: its namespace is only imported.
namespace Stores.Billing { internal class Placeholder { } }
