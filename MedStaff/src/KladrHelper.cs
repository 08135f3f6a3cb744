/*
 * Loads Kladr territories from an IKladrContext and narrows them to the entries for one level, so
 * a chain of text boxes can offer the next level's choices. Most lookups replace the shared
 * _kladrList. ComputeKladrForParticularLevel reads that list later through the delegate handed to
 * Form_LoaderSmall, so a list must be loaded before the dialog runs. The level given to the
 * constructor caps which entries are kept, and the classificator list supplies type names for
 * display.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using KladrSupport;

namespace MedStaff
{ 
   public class KladrHelper
    {
     #region---Поля
     /// <summary>
     /// Set to ComputeKladrForParticularLevel in the constructor and passed to each new
     /// Form_LoaderSmall.
     /// </summary>
     private ComputeKladrListDelegate  _computeKladrList;
      
      #endregion

      #region ---Свойства
      private int _computionKladrLevel;
      public List<Kladr> _kladrList { get; set; }
      public Form_LoaderSmall smallloader { get; set; }
      public List<KladrSupport.Kladr> KladrForLevel { get; set; }
      public long TerritoryId { get; set; }
      private readonly IKladrContext _kladrdata;
      private readonly List<KladrClassificator> _kladrClassificator;
      #endregion
      #region --- Конструкторы
      public KladrHelper(int kladrLevel,IKladrContext kladrdata,IList<KladrClassificator>  kladrClassificator)
     {
         _computeKladrList = ComputeKladrForParticularLevel;
         _computionKladrLevel = kladrLevel;
         _kladrdata = kladrdata;
         // The argument must be a List<KladrClassificator> or null; any other IList makes this
         // cast throw.
         _kladrClassificator =(List<KladrClassificator>) kladrClassificator;
          
       }
      #endregion
      /// <summary>
      /// Получить полный список Кладр по идентификатору
      /// </summary>
      public bool KladrExists(long Id)
      {
          // Refills the shared list as a side effect, and a non-null but empty result still counts
          // as existing.
          _kladrList = _kladrdata.GetTerritory(Id);
          
          if(_kladrList !=null)
          {
              return true;
          }
          return false;
      }

      public Kladr GetKladr(long Id,string name)
      {
          _kladrList = _kladrdata.GetTerritory(Id);
          if (_kladrList == null)
          {
              return null;
          }
          foreach( Kladr cl in _kladrList)
          {
              // Compares lower-cased names and returns the first entry of the reloaded territory
              // whose name matches.
              if(cl.Name.ToLower()==name.ToLower())
              {
                  return cl;
              }
              
          }
          return null;
      }




      /// <summary>
      /// Вычислить из _kladrList информацию Кладр для заранее определенного уровня
      /// </summary>
      public List<Kladr> ComputeKladrForParticularLevel(long territoryId)
      {
             // Works only on the list loaded by an earlier call. The first pass collects the types
             // of the children of territoryId. The second pass keeps the type entries themselves
             // (ID equal to such a type, no ParentType) and those children at or below the
             // constructor's level.
             if (_kladrList == null)
             {
                 return null;
             }
             var list = _kladrList;
             var tempKladList = new List<long>();
             foreach (var item in list)
             {
                 if (item.Parent == territoryId && item.Parent!=null)
                 {
                     tempKladList.Add(item.ParentType.Value);
                 }
             }
             var typeId = Utility.GetUniques(tempKladList);
             var territory = new List<Kladr>();
             
             foreach (var item in list)
             {
                 foreach (long type in typeId)
                 {
                     // Example: at level 3, if the children of 100 have types 5 and 6, the entries
                     // with ID 5 or 6 and no ParentType are kept. So are the children of 100 of
                     // type 5 or 6 whose KladrLevel is 3 or less.
                     if (!((item.ID == type && item.ParentType==null) || (item.Parent==territoryId && item.ParentType==type && item.KladrLevel<=_computionKladrLevel)))
                     {
                         
                         continue;
                     }
                     territory.Add(item);
                 }
             }
             return territory;
   
      }
      public  bool NextLevel(object levelTag, int level)
      {
          // Loads the territory under the tag's ID, falling back to its parent's ID; returns false
          // only when both lookups return null.
          var Territory_id = Utility.GetTerritoryID<Kladr>(levelTag);
          _kladrList = _kladrdata.GetTerritory(Territory_id);
          if (_kladrList == null)
          {
              Territory_id = Utility.GetParentTerritoryID<Kladr>(levelTag);
              _kladrList = _kladrdata.GetTerritory(Territory_id);
              if (_kladrList == null)
              {
                 return false;
              }
          }
          return true;
      }
        #region Methods
        /// <summary>
        /// Запущен внутренний процесс загрузки(действия)
        /// </summary>
        private bool ComputeKladr(object levelTag, out List<Kladr> kladrForLevel,int level)
        {
            kladrForLevel = null;
            // From level 3 on, the list is reloaded from the tag, again falling back to the
            // parent.
            if(level>=3)
            {
                
                var Territory_id = Utility.GetTerritoryID<Kladr>(levelTag);
                _kladrList = _kladrdata.GetTerritory(Territory_id);
                if(_kladrList ==null)
                {
                    Territory_id = Utility.GetParentTerritoryID<Kladr>(levelTag);
                    _kladrList = _kladrdata.GetTerritory(Territory_id);
                }
            }
            smallloader = new Form_LoaderSmall(_computeKladrList);
            // Passes the TerritoryId property, not the ID read from the tag.
            smallloader.ComputeKladr(TerritoryId, "Идет загрузка");
            if (smallloader.ShowDialog() == DialogResult.OK)
            {

                kladrForLevel = smallloader.KladrForLevel;
                // OK means the dialog produced the list, so false signals no error.
                return false;
            }
            else
            {
                long territoryId=0;
                // A context error ends the attempt as a failure without retrying.
                if (_kladrdata.Error)
                {
                    return true;
                }
                territoryId = Utility.GetTerritoryID<Kladr>(levelTag);
                if (level > 3)
                {
                    territoryId = Utility.GetParentTerritoryID<Kladr>(levelTag);
                }
                _kladrList = _kladrdata.GetTerritory(territoryId);
                // The retry reruns with level 0, which skips the reload step above and shows the
                // dialog on the list just loaded.
                ComputeKladr(null, out kladrForLevel, 0);
            }
            // Returns true, meaning failure, when the retry left the list null or empty.
            return isKladrListEmpty(kladrForLevel);
             
        }

        /// <summary>
        /// Проверить список кладр(пустой или не пустой)
        /// </summary>
        private bool isKladrListEmpty(List<Kladr> kladrList)
        {
            if (kladrList == null)
            {
                return true;
            }
            if (kladrList.Count <= 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Обработка данных по уровням Кладр- разбивка на уровни
        /// </summary>
        public  bool LevelMaintenance(object  PrevControl, ref List<KladrSupport.Kladr> kladrForLevel, int level)
        {
            TextBox prevTextBox = null;
            if (PrevControl is TextBox)
            {
                prevTextBox = (TextBox)PrevControl;
            }
            bool errorResult = false;
            // Computes only when the caller has no list yet, and PrevControl must then be a
            // TextBox whose Tag names the previous level. The ref parameter hands the new list
            // back, and KladrForLevel keeps the same reference.
            if (kladrForLevel == null)
            {
                errorResult = ComputeKladr(prevTextBox.Tag, out kladrForLevel, level);
            }
            this.KladrForLevel = kladrForLevel;
            
            return errorResult;

        }
       /// <summary>
       /// Данные для следующего уровня( связанные с полеостальные уровни)
       /// </summary>
        public bool ComputeNextLevel(object ctrl, int level)
        {
             TextBox prevTextBox = null;
            if (ctrl is TextBox)
            {
                prevTextBox = (TextBox)ctrl;
            }
            bool errorResult = false;
            List<KladrSupport.Kladr> levelValue;
            // ctrl must be a TextBox; the computed list is dropped and only the failure flag is
            // returned.
            errorResult = ComputeKladr(prevTextBox.Tag, out levelValue, level);
            
            return errorResult;
        }
        
        public  void RefreshKladrList(ref List<Kladr> kladr, object value, object Defaultvalue)
        {
            // Replaces the caller's list directly and leaves the shared _kladrList untouched.
            if (value == null)
            {
                value = Defaultvalue;
            }
            var ID = Utility.GetTerritoryID<KladrTerritory>(value);
            kladr = _kladrdata.GetTerritory(ID);
         
        }
        #endregion
        /// <summary>
        /// Joins the territory name and its classificator name with a space, so name X with type
        /// name Y gives "X Y". A Kladr tag has no name here, so its result starts with the space.
        /// </summary>
        public string ReturnFullKladrName(object levelTag)
        {
            string retStrig = String.Empty;
            var kladrName = String.Empty;
            
            if(levelTag is KladrTerritory)
            {
                var temp =(KladrTerritory) levelTag;
                kladrName = temp.Name;
            }
            var classificatorName = GetClassificator(levelTag);
            kladrName =kladrName +" "+ classificatorName;
           
            
            retStrig = kladrName;
            return retStrig;

        }
        private string GetClassificator(object levelTag)
        {
            var temp = string.Empty;
            // Stays 0 for a tag that is neither type, so the lookup then seeks a classificator
            // with ID 0; an empty string comes back when nothing matches or no list was given.
            long? typeID = 0;
            if(levelTag is KladrTerritory)
            {
                var temp1 =(KladrTerritory) levelTag;
                typeID = temp1.ParentType ==null ? (long?)null : temp1.ParentType;
            }
            if(levelTag is Kladr)
            {
                var temp1 =(Kladr) levelTag;
                typeID = temp1.ParentType;
            }
            if(_kladrClassificator !=null)
            {
              var clas =  _kladrClassificator.Find(cls => cls.ClassificatorID ==typeID);
               if(clas !=null)
               {
                   temp = clas.Name;
               }
                
            }
            return temp;
        }
    }
}
