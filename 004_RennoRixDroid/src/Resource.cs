/*
 * Partial Android resource class for styles whose static constructor asks the runtime to update
 * resource id values once, before first use.
 */
#pragma warning disable 1591

// ReSharper disable once CheckNamespace
namespace RennoRix.Droid {
    public partial class Resource {
        public partial class Style {
            static Style() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            /// <summary>
            /// Private, so Style cannot be instantiated from outside the class.
            /// </summary>
            private Style() {
            }
        }
    }
}
#pragma warning restore 1591
