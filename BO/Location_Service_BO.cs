/*
 * Carries a single Boolean auto-property, IsON, which is false until set.
 */
using System;

namespace BO
{
    public class Location_Service_BO
    {
        public Boolean IsON { get; set; }
    }

}
