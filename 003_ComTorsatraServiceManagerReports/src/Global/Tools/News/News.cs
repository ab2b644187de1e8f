/*
 * Editable news record that the editor loads and saves. Name, category and content reject null on
 * every assignment, including the one in the constructor, so a News never holds null for them. The
 * face (site) list is owned by the object: SetFaces copies the given items into a private list,
 * and Faces hands out a fresh copy each time. Changing a returned list therefore never alters the
 * record. Priority and schedule are fixed at construction, while the access-rule id and name can
 * be set later.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.Localization;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.News.Content;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.News
{
    internal class News : Entity
    {
        private string name;
        private BLBaseGUID category;
        private readonly List<string> faces;
        private INewsContent<LocalizedContent> content;

        public News(string name, BLBaseGUID category,
            IReadOnlyList<string> faces, NewsSchedule schedule, INewsContent<LocalizedContent> content,
            int priority, BLBaseGUID id = null)
        {
            // A null id is allowed and is the default.
            Id = id;
            this.Name = name;
            this.Category = category;
            // The list is created before SetFaces runs, because SetFaces clears and refills it.
            this.faces = new List<string>();
            SetFaces(faces);
            this.Schedule = schedule;
            this.Content = content;
            this.Priority = priority;
        }

        public string Name
        {
            get => name;
            set => name = value ?? throw new ArgumentNullException(nameof(Name));
        }

        public int Priority { get; }

        public BLBaseGUID Category
        {
            get => category;
            set => category = value ?? throw new ArgumentNullException(nameof(Category));
        }

        /// <summary>
        /// Each call returns a new copy, so callers must use SetFaces to change the faces.
        /// </summary>
        public IReadOnlyList<string> Faces => faces.ToList();

        public void SetFaces(IReadOnlyList<string> faces)
        {
            if (faces is null)
            {
                throw new ArgumentNullException(nameof(faces));
            }

            // The old faces are replaced, not merged. Passing an empty list leaves the news with
            // no faces.
            this.faces.Clear();
            this.faces.AddRange(faces);
        }

        public INewsContent<LocalizedContent> Content
        {
            get => content;
            set => this.content = value ?? throw new ArgumentNullException(nameof(Content));
        }

        public NewsSchedule Schedule { get; }
        public BLBaseGUID UacRuleGuid { get; set; }
        public string UacRuleName { get; set; }
    }
}
