using System;

namespace GartaTia.FinalCorrections
{
    /// <summary>
    /// New objects made out of two others that intersect.
    /// </summary>
    class newObjects
    {
        /// <summary>
        /// Replaces the circle in tempVarToDelete by its common part with the polygon or straights
        /// bundle in tempVarToKeep: the pieces of the polygon's straights inside the circle and the
        /// arcs of the circle inside the polygon. The result is built in the slot after both and
        /// created as an arcs bundle in the circle's view with the circle's heights. With
        /// deleteCircle the circle object is deleted once the new one exists. Nothing happens when
        /// the circle does not cross the polygon's outline.
        /// </summary>
        public static void newObjectFromPolygonCircle(int tempVarToKeep, int tempVarToDelete, bool deleteCircle)
        {
            XML.Running.Current_OBJECT polygon = XML.XMLObjects.Main.tempObject[tempVarToKeep];
            XML.Running.Current_OBJECT circleObject = XML.XMLObjects.Main.tempObject[tempVarToDelete];
            double[] circle = circleObject.coords;
            int tempVarNew = Math.Max(tempVarToKeep, tempVarToDelete) + 1;
            XML.Running.Current_OBJECT.restart(tempVarNew);
            XML.Running.Current_OBJECT newObject = XML.XMLObjects.Main.tempObject[tempVarNew];

            // Straights: each one is split where it crosses the circle and the pieces whose middle
            // lies inside the circle are kept. The crossing points are kept as angles on the circle.
            double[] cutAngles = new double[2 * polygon.straightsCount + 1];
            int cutCount = 0;
            int straightCount = 0;
            for (int i = 1; i <= polygon.straightsCount; i++)
            {
                string[] line = { "", polygon.straights[i, 1], polygon.straights[i, 2] };
                if (!Common.Calcs.Straights.straightIsValid(line)) { continue; }

                double[] p1 = Common.Functions.valsInStraightString(line[1]);
                double[] p2 = Common.Functions.valsInStraightString(line[2]);
                double dx = p2[1] - p1[1];
                double dy = p2[2] - p1[2];
                double fx = p1[1] - circle[1];
                double fy = p1[2] - circle[2];
                // Points p1 + t * (p2 - p1) on the circle solve a * t^2 + b * t + c = 0.
                double a = dx * dx + dy * dy;
                double b = 2 * (fx * dx + fy * dy);
                double c = fx * fx + fy * fy - circle[3] * circle[3];
                double disc = b * b - 4 * a * c;

                // Limits of the pieces along the straight, from 0 (p1) to 1 (p2).
                double[] limits = new double[4];
                int limitCount = 1;
                if (disc > 0)
                {
                    double[] roots = { (-b - Math.Sqrt(disc)) / (2 * a), (-b + Math.Sqrt(disc)) / (2 * a) };
                    foreach (double t in roots)
                    {
                        if (t < 0 || t > 1) { continue; }
                        // A crossing at an end of the straight is found again on the next
                        // straight, so points already stored are skipped.
                        double angle = Math.Atan2(fy + t * dy, fx + t * dx) * 180 / Math.PI;
                        if (angle < 0) { angle = angle + 360; }
                        bool repeated = false;
                        for (int k = 1; k <= cutCount; k++)
                        {
                            if (Math.Abs(cutAngles[k] - angle) < 1e-6 || Math.Abs(Math.Abs(cutAngles[k] - angle) - 360) < 1e-6) { repeated = true; break; }
                        }
                        if (!repeated) { cutCount++; cutAngles[cutCount] = angle; }
                        if (t > 0 && t < 1) { limits[limitCount] = t; limitCount++; }
                    }
                }
                limits[limitCount] = 1;
                limitCount++;

                for (int k = 1; k < limitCount; k++)
                {
                    double tMid = (limits[k - 1] + limits[k]) / 2;
                    double[] midPoint = { 0, p1[1] + tMid * dx, p1[2] + tMid * dy };
                    if (Common.Calcs.Straights.distanceBetweenTwoPoints(midPoint, circle) < circle[3])
                    {
                        straightCount++;
                        newObject.arcStraight_vals[straightCount, 1] = Common.Functions.convertDoubleToString(Math.Round(p1[1] + limits[k - 1] * dx, 6)) + "," + Common.Functions.convertDoubleToString(Math.Round(p1[2] + limits[k - 1] * dy, 6));
                        newObject.arcStraight_vals[straightCount, 2] = Common.Functions.convertDoubleToString(Math.Round(p1[1] + limits[k] * dx, 6)) + "," + Common.Functions.convertDoubleToString(Math.Round(p1[2] + limits[k] * dy, 6));
                    }
                }
            }

            // Two crossings are needed for the outlines to cut each other; one alone is a touch.
            if (cutCount < 2) { return; }

            // Arcs: the circle between two consecutive crossings is kept when its middle point
            // lies inside the polygon. Spans are counter-clockwise, and the last arc wraps round
            // to the first crossing.
            Array.Sort(cutAngles, 1, cutCount);
            int arcCount = 0;
            for (int k = 1; k <= cutCount; k++)
            {
                double span = (k < cutCount ? cutAngles[k + 1] : cutAngles[1] + 360) - cutAngles[k];
                double midAngle = (cutAngles[k] + span / 2) * Math.PI / 180;
                double[] midPoint = { 0, circle[1] + circle[3] * Math.Cos(midAngle), circle[2] + circle[3] * Math.Sin(midAngle) };
                if (Common.Calcs.Containing.pointContainedByObject(midPoint, tempVarToKeep, 0, Common.Variables.XMLObjectType1.undefined, tempVarNew + 1))
                {
                    arcCount++;
                    newObject.arcCircle_vals[arcCount, 1] = circle[1];
                    newObject.arcCircle_vals[arcCount, 2] = circle[2];
                    newObject.arcCircle_vals[arcCount, 3] = circle[3];
                    newObject.arcCircle_vals[arcCount, 4] = Math.Round(cutAngles[k], 6);
                    newObject.arcCircle_vals[arcCount, 5] = Math.Round(span, 6);
                }
            }
            if (arcCount == 0 || straightCount == 0) { return; }

            newObject.objectType2 = Common.Variables.XMLObjectType2.arcsbundle;
            newObject.viewType = circleObject.viewType;
            newObject.absHeight = circleObject.absHeight;
            newObject.relHeight = circleObject.relHeight;
            newObject.arcStraight_count = straightCount;
            newObject.arcCircle_count = arcCount;

            string[] heights = Common.Functions.heightsForARegion(circleObject.region);
            if (Common.Start.curFile_Global.inputType == Common.Variables.inputType.STEP) { STEP.Main.curFile_STEP.curAdvancedFace = STEP.Main.curFile_STEP.object2AdvancedFace[circleObject.globalIndex]; }
            XML.XMLObjects.Main.quickObjectCreation(Common.Variables.XMLObjectType2.arcsbundle, circleObject.viewType, heights, tempVarNew);
            if (deleteCircle && XML.XMLObjects.Main.curFile_XML.validXMLObjectCreated)
            {
                XML.XMLObjects.Functions.deleteXMLObject(circleObject.region);
            }
        }
    }
}
