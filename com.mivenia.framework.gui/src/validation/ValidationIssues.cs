/*
 * Asks a sequence of issues for confirmation, considering only those whose Applies() returns true.
 * The sequence is enumerated anew, in its given order, on each call.
 */
using System.Collections.Generic;
using com.mivenia.framework.gui.validation.interfaces;

namespace com.mivenia.framework.gui.validation
{
    public class ValidationIssues
    {
        private readonly IEnumerable<IValidationIssue> _issues;

        public ValidationIssues(IEnumerable<IValidationIssue> issues)
        {
            _issues = issues;
        }

        public bool ConfirmHighestRated()
        {
            // Only the first applicable issue is asked, and its answer is the result. With no
            // applicable issue the result is true.
            foreach(IValidationIssue issue in _issues)
                if(issue.Applies())
                    return issue.Confirmed();
            return true;
        }

        public bool ConfirmEach()
        {
            // Asks applicable issues in turn and stops at the first refusal.
            foreach(IValidationIssue issue in _issues)
                if(issue.Applies())
                    if (!issue.Confirmed())
                        return false;
            return true;
        }
    }
}
