/*
 * Loads descriptive key=value pairs into two parallel lists, where diAttribute[i] names the value
 * held at diValue[i]. InkCollectUtils.SetDescription writes them out pair by pair.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms; 

using System.Management; 
using Microsoft.Win32;

using Microsoft.Ink;

namespace InkCollection
{
    public class DescriptionInfo
    {

        public List<string> diAttribute;
        public List<string> diValue; 

        public DescriptionInfo(String fileName)
        {
            diAttribute = new List<string>();
            diValue = new List<string>(); 
            if (File.Exists(fileName))
            {
                StreamReader sr = new StreamReader(fileName);
                String line;

                while ((line = sr.ReadLine()) != null)
                {
                    // Lines with no '=' are skipped, and only the first two pieces are kept, so
                    // "a=b=c" gives attribute "a" and value "b".
                    String[] words = line.Split('=');
                    if (words.Length < 2)
                        continue;
                    diAttribute.Add(words[0]);
                    diValue.Add(words[1]);
                }
                sr.Close();
            }
            else
            {
                // When no such file exists, the argument itself becomes the single Description
                // value.
                diAttribute.Add("Description");
                diValue.Add(fileName); 
            }
        }
    }
}
