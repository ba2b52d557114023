using System.Collections.Generic;
using Lazy;
using proto.model;

namespace Models
{
    /// <summary>
    /// The player's elements of one collection. A full set takes one of each element of the
    /// collection, and collecting a set pays the collection's reward.
    /// </summary>
    public class CollectionModel
    {
        private LazyDependency<ModelsDirectory> _modelsDirectory = new LazyDependency<ModelsDirectory>();
        protected ModelsDirectory modelsDirectory { get { return _modelsDirectory.Force; } }

        private Dictionary<string, CollectionElement> elements = new Dictionary<string, CollectionElement>();

        private CollectionModel(string kind)
        {
            Kind = kind;
        }

        public string Kind { get; private set; }

        private CollectionGeneralModel GeneralModel
        {
            get { return modelsDirectory.Collections[Kind]; }
        }

        /// <summary>
        /// An element not held yet is added with amount 0.
        /// </summary>
        public CollectionElement getCollectionElement(string elementKind)
        {
            CollectionElement element;
            if (!elements.TryGetValue(elementKind, out element))
            {
                element = CollectionElement.create(elementKind);
                elements[elementKind] = element;
            }
            return element;
        }

        /// <summary>
        /// Number of full sets held.
        /// </summary>
        public int Count
        {
            get
            {
                List<string> elementKinds = GeneralModel.Elements;
                if (elementKinds.Count == 0)
                {
                    return 0;
                }
                int result = int.MaxValue;
                foreach (var elementKind in elementKinds)
                {
                    result = System.Math.Min(result, getCollectionElement(elementKind).Amount);
                }
                return result;
            }
        }

        /// <summary>
        /// Number of different elements held.
        /// </summary>
        public int elementsCount
        {
            get { return GeneralModel.Elements.FindAll(elementKind => getCollectionElement(elementKind).Amount > 0).Count; }
        }

        /// <summary>
        /// Takes one set out of the collection and gives its reward.
        /// </summary>
        public IResources collect()
        {
            foreach (var elementKind in GeneralModel.Elements)
            {
                getCollectionElement(elementKind).dec(1);
            }
            return GeneralModel.Reward;
        }

        public static CollectionModel create(PCollection source)
        {
            CollectionModel result = new CollectionModel(source.kind);
            foreach (var element in source.elements)
            {
                result.elements[element.kind] = CollectionElement.create(element);
            }
            return result;
        }

        public static CollectionModel create(string kind)
        {
            return new CollectionModel(kind);
        }
    }
}
