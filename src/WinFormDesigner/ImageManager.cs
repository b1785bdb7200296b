/*
 * Maps control types to indexes in a shared ImageList, so each type uses one image slot. Init must
 * run first: it takes the list and pads the type list so preloaded images keep their indexes. Add
 * then reuses or appends.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace WinFormDesigner
{
    class ImageManager
    {
        private List<Type> m_typeList = new List<Type>();
        private ImageList m_imageList = null;
        public ImageManager()
        {

        }
        /// <summary>
        /// Linear search returns the first matching type's index. Otherwise the image and type are
        /// appended together, so the returned index equals the old count: three entries give 3.
        /// </summary>
        public int Add(Type type, Image img)
        {
            int index = 0;
            for (index = 0; index < m_typeList.Count; index++)
            {
                if(type == m_typeList[index])
                {
                    return index;
                }
            }
            this.m_imageList.Images.Add(img);
            this.m_typeList.Add(type);
            return index;

        }
        internal void Init(ImageList imageList)
        {
            m_imageList = imageList;
            for(int i = 0; i < imageList.Images.Count; i++)
            {
                // Each preloaded image gets an ImageManager-type placeholder, keeping both lists
                // equal in length.
                m_typeList.Add(this.GetType());
            }
        }
    }
}
