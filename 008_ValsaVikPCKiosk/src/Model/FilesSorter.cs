using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace ValsaVik.PCKiosk.Model
{
    /// <summary>
    /// Usage: Array.Sort(allFiles, 0, allFiles.Length, new FilesSorter());
    /// </summary>
    public class FilesSorter:IComparer<string>
    {
       
        /// <summary>
        /// Natural order on the file name only; directories are ignored. Example: "img9.jpg" splits
        /// into "img", "9" and ".jpg", and sorts before "img10.jpg" because 9 &lt; 10.
        /// </summary>
        public int Compare(string x, string y)
        {
            IList<string> xStrings = SplitByNumbers(Path.GetFileName(x));
            IList<string> yStrings = SplitByNumbers(Path.GetFileName(y));

            int numX;
            int numY;
   

            //The smaller collection needs a smaller index for the loop
            int smallerCollection = xStrings.Count < yStrings.Count ? xStrings.Count:yStrings.Count;

            for (int i = 0; i < smallerCollection; i++)
            {
                // Equal segments are skipped; the first differing one decides.
                if (!xStrings[i].Equals(yStrings[i]))
                {  
                    //Test both are numerical
                    bool xIsNum = int.TryParse(xStrings[i], out numX);
                    // A digit run too large for int fails to parse and is treated as text.
                    bool yIsNum = int.TryParse(yStrings[i], out numY);

                    bool bothAreNumerical = xIsNum && yIsNum;
                    bool bothAreNotNumerical = !xIsNum && !yIsNum;
                   
                    if (bothAreNumerical)
                        return numX.CompareTo(numY);

                    // Text segments are compared with string.CompareTo, which is
                    // culture-sensitive.
                    if (bothAreNotNumerical)
                        return xStrings[i].CompareTo(yStrings[i]);

                    //Only one is numerical
                    if (xIsNum)
                        return -1;
                    else
                        return 1;
                }
            }

            //one is longer than the other

            return xStrings.Count.CompareTo(yStrings.Count);




        }

        /// <summary>
        /// Shared by every call, so one instance must not be used by two sorts at the same time.
        /// </summary>
        char[] splitBuffer = new char[256];
     
        /// <summary>
        /// Return an array of the numbers and non numbers in order, 
        /// Unique numbers are granted, there wont be an empty entry in the array
        /// </summary>
        private IList<string> SplitByNumbers(string val)
        {
            List<string> retVal = new List<string>();

            int index = 0;
            int splitBufferIndex=0;
            // Each pass takes one non-digit run, then one digit run; an empty name gives an empty
            // list.
            while (index < val.Length)
            {
                 while (index < val.Length && !Char.IsDigit(val[index]))
                 {
                     splitBuffer[splitBufferIndex++] = val[index++];
                 }
                
                if(splitBufferIndex>0)
                {
                    retVal.Add(new string(splitBuffer, 0, splitBufferIndex));
                    splitBufferIndex=0;
                }
                 

                 while (index < val.Length && Char.IsDigit(val[index]))
                 {
                    splitBuffer[splitBufferIndex++] = val[index++];
                 }

                 if (splitBufferIndex > 0)
                 {
                     retVal.Add(new string(splitBuffer, 0, splitBufferIndex));
                     splitBufferIndex=0;
                 }
            }
           

            return retVal;
        }

    }
}
