using System;

namespace InkCollection
{
    /// <summary>
    /// The examinee's details. InkCollectUtils saves them as Writer_ID, Age, Writing_Hand,
    /// Occupation, Year, Native_Language and Create_Time, and LoadInkML fills them back.
    /// </summary>
    public class UserInformation
    {
        public string userID;
        public int age;
        public HandType writingHand;
        public HandType dominantHand;
        public string academicLevel;      // occupation
        public string thYear;
        public string nativeLanguage;
        public DateTime createTime;

        public UserInformation()
        {
            clear();
        }

        /// <summary>
        /// Empties every field, so a finished session leaves nothing for the next examinee.
        /// </summary>
        public void clear()
        {
            userID = "";
            age = 0;
            writingHand = HandType.Right;
            dominantHand = HandType.Right;
            academicLevel = "";
            thYear = "";
            nativeLanguage = "";
            createTime = DateTime.MinValue;
        }
    }
}
