/*
 * Keeps the fixed list of template names in display order. SetCombox selects a ComboBox item by
 * name, assuming the combo box lists the same names in the same order.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;

namespace Entity
{
    public class TemplateClass
    {
         public static List<String> template=null;
        static TemplateClass()
        {
             template=new List<string>();
            template.Add("TimeLine");
            template.Add("Collage");
            template.Add("Stack");
            template.Add("Hash");
            template.Add("TwoStack");
            template.Add("Introduce");
            template.Add("TwoCollage");
        }
        /// <summary>
        /// 设置combox的选择
        /// </summary>
        public static  void SetCombox(ComboBox combox,String temp)
        {
            for (int i = 0; i < template.Count; i++)
            {
                // The comparison is culture-sensitive and case-sensitive; a name not in the list
                // leaves the current selection unchanged.
                if (template[i].CompareTo(temp) == 0)
                {
                    combox.SelectedIndex = i;
                }
            }
        }     
    }
}
