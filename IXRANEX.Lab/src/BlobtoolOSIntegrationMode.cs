/*
 * Three choices for how blobs reach the blob tool: ask the user, append, or overwrite.
 */
using System.ComponentModel.DataAnnotations;

namespace IXRANEX.Lab
{
    public enum BlobtoolOSIntegrationMode
    {
        [Display(Name = "Ask User")]
        ASK_USER,
        [Display(Name = "Append to existing blobs")]
        APPEND,
        [Display(Name = "Overwrite/Replace blobs in the blob tool")]
        Owerwrite
    }
}
