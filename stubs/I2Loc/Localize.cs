// Stand-in for the localization package: a component that writes its term's translation into the text beside it.
using TMPro;
using UnityEngine;

namespace I2.Loc
{
    public class Localize : MonoBehaviour
    {
        [field: SerializeField]
        public string Term
        {
            get;
            set
            {
                field = value;
                OnLocalize();
            }
        }

        private void OnEnable() => OnLocalize();

        // An empty or unknown term leaves the text as it is.
        internal void OnLocalize()
        {
            if (string.IsNullOrEmpty(Term)) return;
            string translation = LocalizationManager.GetTranslation(Term);
            TMP_Text text = GetComponent<TMP_Text>();
            if (translation != null && text != null) text.text = translation;
        }
    }
}
