namespace ERP
{
    public class MyEnum
    {
        /// <summary>
        /// Service request stages; the names are used as intent extra keys and values.
        /// </summary>
        public enum Service { option, request, processing, completed, hold }

        public enum LT_Activity_Options { farmer_visit }
    }
}
