/*
 * Turns an EvaluateElementType into French display text in two forms: a short capitalized label,
 * and a longer phrase that carries its article, such as "le scénario". Both methods are
 * independent lookups over the same fourteen enum cases. They hold no state and never throw, and
 * any value outside those cases gives an empty string.
 */
using Common.SharedObject;

namespace Common.Core.Files.Recorders
{
    /// <summary>
    /// Stateless, so one instance can serve any number of callers through ICategoryLabelProvider.
    /// </summary>
    public class CategoryLabelProvider : ICategoryLabelProvider
    {
        /// <summary>
        /// Returns the short label. The text does not always echo the enum name: ActorGames gives
        /// "Rôle", Thriller gives "Suspense" and Sad gives "Tristesse".
        /// </summary>
        public string GetLabel(EvaluateElementType type)
        {
            // Starting from an empty string makes an unmatched enum value come back as "" rather
            // than null.
            var result = "";
            switch (type)
            {
                case EvaluateElementType.Scenario:
                    result = "Scénario";
                    break;
                case EvaluateElementType.ActionEffect:
                    result = "Action";
                    break;
                case EvaluateElementType.SpecialEffects:
                    result = "Effets spéciaux";
                    break;
                case EvaluateElementType.ActorGames:
                    result = "Rôle";
                    break;
                case EvaluateElementType.Comedy:
                    result = "Comédie";
                    break;
                case EvaluateElementType.Thriller:
                    result = "Suspense";
                    break;
                case EvaluateElementType.Animation:
                    result = "Animation";
                    break;
                case EvaluateElementType.Horror:
                    result = "Epouvante-horreur";
                    break;
                case EvaluateElementType.Romance:
                    result = "Romance";
                    break;
                case EvaluateElementType.LoveTriangle:
                    result = "Triangle amoureux";
                    break;
                case EvaluateElementType.Drug:
                    result = "Drogue";
                    break;
                case EvaluateElementType.Dialogue:
                    result = "Dialogue";
                    break;
                case EvaluateElementType.Sad:
                    result = "Tristesse";
                    break;
                case EvaluateElementType.Emotion:
                    result = "Emotion";
                    break;
            }
            return result;
        }

        /// <summary>
        /// Returns a phrase led by its French article, elided before a vowel as in "l'action". For
        /// example, Comedy gives "l'aspect comédie" where GetLabel gives "Comédie".
        /// </summary>
        public string GetLongLabel(EvaluateElementType type)
        {
            // Same empty-string default as GetLabel, so both methods agree on which values have no
            // text.
            var result = "";
            switch (type)
            {
                case EvaluateElementType.Scenario:
                    result = "le scénario";
                    break;
                case EvaluateElementType.ActionEffect:
                    result = "l'action";
                    break;
                case EvaluateElementType.SpecialEffects:
                    result = "les effets spéciaux";
                    break;
                case EvaluateElementType.ActorGames:
                    result = "le rôle";
                    break;
                case EvaluateElementType.Comedy:
                    // Comedy and Horror are wrapped in "l'aspect" rather than taking a bare
                    // article.
                    result = "l'aspect comédie";
                    break;
                case EvaluateElementType.Thriller:
                    result = "le suspense";
                    break;
                case EvaluateElementType.Animation:
                    result = "l'animation";
                    break;
                case EvaluateElementType.Horror:
                    result = "l'aspect Epouvante-horreur";
                    break;
                case EvaluateElementType.Romance:
                    result = "la romance";
                    break;
                case EvaluateElementType.LoveTriangle:
                    result = "le triangle amoureux";
                    break;
                case EvaluateElementType.Drug:
                    // Drug expands to a longer phrase than its short label "Drogue".
                    result = "le thème de la drogue";
                    break;
                case EvaluateElementType.Dialogue:
                    result = "le Dialogue";
                    break;
                case EvaluateElementType.Sad:
                    result = "la tristesse";
                    break;
                case EvaluateElementType.Emotion:
                    result = "l'emotion";
                    break;
            }
            return result;
        }
    }
}
