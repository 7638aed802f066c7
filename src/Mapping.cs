using System;

namespace IxnoTro.WindowsPhone
{
    /// <summary>
    /// Great-circle distance helpers using the spherical law of cosines, with inputs in decimal
    /// degrees.
    /// </summary>
    public static class Mapping
    {
        ///<summary>
        /// Distance Calculation using the Law of cosines
        /// d = acos(sin(lat1).sin(lat2) + cos(lat1).cos(lat2).cos (lon2 - lon1)) * R
        /// where d = distance and R = Earth’s radius (6,371 km). 
        /// Note: Using longitude and latitude as formulation in radians
        ///</summary>
        ///<param name = "latitudeFrom" > latitude in decimal degrees</param>
        ///<param name = "longitudeFrom" > logitude in decimal degrees</param>
        ///<param name = "latitudeTo" > distination lat in decimal degrees</param>
        ///<param name = "longitudeTo" > distination long in decimal degrees</param>
        ///<returns > distance in metres or kilometres as string using the Law of Cosines method</returns>
        public static string CalculateMetricDistanceBetweenTwoPointsAsString(double latitudeFrom, double longitudeFrom, double latitudeTo, double longitudeTo)
        {
            return CalculateMetricDistanceBetweenTwoPointsAsString(latitudeFrom, longitudeFrom, latitudeTo, longitudeTo, true);
        }

        public static string CalculateMetricDistanceBetweenTwoPointsAsString(double latitudeFrom, double longitudeFrom, double latitudeTo, double longitudeTo, bool useAbbreviations)
        {
            string returnString = string.Empty;

            try
            {
                double distance = CalculateDistanceInMetersBetweenTwoPoints(latitudeFrom, longitudeFrom, latitudeTo, longitudeTo);

                // If the distance is greater than 1 kilometer set the units and value accordingly
                if (distance > 1000)
                {
                    returnString = string.Format("{0:n1}", distance / 1000);

                    if (useAbbreviations)
                    {
                        returnString += " kms";
                    }
                    else
                    {
                        returnString += " kilometres";
                    }
                }
                else
                {
                    returnString = string.Format("{0:n1}", distance);

                    if (useAbbreviations)
                    {
                        returnString += " m";
                    }
                    else
                    {
                        returnString += " metres";
                    }
                }
            }
            catch (Exception)
            {
            }


            return returnString;
        }

        ///<summary>
        /// Distance Calculation using the Law of cosines
        /// d = acos(sin(lat1).sin(lat2) + cos(lat1).cos(lat2).cos (lon2 - lon1)) * R
        /// where d = distance and R = Earth’s radius (6,371 km). 
        /// Note: Using longitude and latitude as formulation in radians
        ///</summary>
        ///<param name = "latitudeFrom" > latitude in decimal degrees</param>
        ///<param name = "longitudeFrom" > logitude in decimal degrees</param>
        ///<param name = "latitudeTo" > distination lat in decimal degrees</param>
        ///<param name = "longitudeTo" > distination long in decimal degrees</param>
        ///<returns > distance in metres using the Law of Cosines method</returns>
        public static double CalculateDistanceInMetersBetweenTwoPoints(double latitudeFrom, double longitudeFrom, double latitudeTo, double longitudeTo)
        {
            double distanceInMeters = 0;

            try
            {
                // radius of Earth in miles
                const double R = 3958.75587D;
                const double d2r = Math.PI / 180;

                // Note: Using longitude and latitude as formulation in radians
                longitudeFrom = longitudeFrom * d2r;
                latitudeFrom = latitudeFrom * d2r;

                double longitude2 = longitudeTo * d2r;
                double latitude2 = latitudeTo * d2r;

                // When both points are the same, rounding can push the Acos argument slightly
                // above 1, so it is held at 1 to give a distance of 0 rather than NaN.
                double distance = (Math.Acos(Math.Min(1, Math.Sin(latitudeFrom) * Math.Sin(latitude2) +
                                      Math.Cos(latitudeFrom) * Math.Cos(latitude2) *
                                      Math.Cos(longitude2 - longitudeFrom))) * R);

                // Convert Miles to Meters by multiplying by conversion factor - 1 mile = 1609.344 meters
                distanceInMeters = Math.Round(distance * 1609.344, 2);

            }
            catch (Exception)
            {
            }

            return distanceInMeters;
        }

        ///<summary>
        /// Distance Calculation using the Law of cosines
        /// d = acos(sin(lat1).sin(lat2) + cos(lat1).cos(lat2).cos (lon2 - lon1)) * R
        /// where d = distance and R = Earth’s radius (6,371 km). 
        /// Note: Using longitude and latitude as formulation in radians
        ///</summary>
        ///<param name = "latitudeFrom" > latitude in decimal degrees</param>
        ///<param name = "longitudeFrom" > logitude in decimal degrees</param>
        ///<param name = "latitudeTo" > distination lat in decimal degrees</param>
        ///<param name = "longitudeTo" > distination long in decimal degrees</param>
        ///<returns > distance in feet or miles as string using the Law of Cosines method</returns>
        public static string CalculateImperialDistanceBetweenTwoPointsAsString(double latitudeFrom, double longitudeFrom, double latitudeTo, double longitudeTo)
        {
            return CalculateImperialDistanceBetweenTwoPointsAsString(latitudeFrom, longitudeFrom, latitudeTo, longitudeTo, true);
        }

        public static string CalculateImperialDistanceBetweenTwoPointsAsString(double latitudeFrom, double longitudeFrom, double latitudeTo, double longitudeTo, bool useAbbreviations)
        {
            string returnString = string.Empty;

            try
            {
                double distance = CalculateDistanceInFeetBetweenTwoPoints(latitudeFrom, longitudeFrom, latitudeTo, longitudeTo);

                // if there are no more than 5280 feet in a mile set display accordingly, otherwise use miles  and convert
                if (distance > 5280)
                {
                    returnString = string.Format("{0:n1}", distance / 5280);
                    if (useAbbreviations)
                    {
                        returnString += " mi";
                    }
                    else
                    {
                        returnString += " miles";
                    }
                }
                else
                {
                    returnString = string.Format("{0:n1}", distance);
                    if (useAbbreviations)
                    {
                        returnString += " ft";
                    }
                    else
                    {
                        returnString += " feet";
                    }
                }
            }
            catch (Exception)
            {
            }

            return returnString;
        }

        ///<summary>
        /// Calculate the distance between two points. 
        ///
        /// REM: Using the Law of Cosines method as we are on mobile devices
        /// d = acos(sin(lat1).sin(lat2) +
        /// cos(lat1).cos(lat2).cos (lon2 - lon1)) * R
        /// where d = distance and R = Earth’s radius (6,371 km). 
        ///
        /// NB: using longitude and latitude as formulation in radians
        ///</summary>
        ///<param name = "latitudeFrom" > latitude in decimal degrees</param>
        ///<param name = "longitudeFrom" > logitude in decimal degrees</param>
        ///<param name = "latitudeTo" > distination lat in decimal degrees</param>
        ///<param name = "longitudeTo" > distination long in decimal degrees</param>
        ///<returns > distance in feet using the Law of Cosines method</returns>
        public static double CalculateDistanceInFeetBetweenTwoPoints(double latitudeFrom, double longitudeFrom, double latitudeTo, double longitudeTo)
        {
            // Multiplying metres by 3.2808399 gives feet. For example, 1609.344 m is about 5280
            // ft.
            return CalculateDistanceInMetersBetweenTwoPoints(latitudeFrom, longitudeFrom, latitudeTo, longitudeTo) * 3.2808399;
        }
    }
}
