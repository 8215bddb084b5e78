/*
 * Event names for analytics reports. A member's ToString() text, such as "user_savefile", is
 * passed as the event name, so renaming a member changes the name the reports record. The members'
 * mixed casing is kept in the names that are sent.
 */
namespace Alravio.Revit.Analytics;

internal enum GAEvent
{
    render_clicked,
    purchase_clicked,
    open_ui,
    load_Addin,
    newversion_Available,
    buildDirectoriesAtStartUp,
    deletetempfiles,
    downloadnewversion_clicked,
    getlatestversion,
    open_newUpdateAvailableWindow,
    registryKey_create,
    registryKey_update,
    registryKeyValue_get,
    registryKeyValue_set,
    registryKeyValue_increase,
    sign_in,
    sign_up,
    log_out,
    sign_ininstead,
    sign_upinstead,
    isvalidemail,
    onstartup,
    user_savefile,
    copytoclipboard_clicked,
    saveimage_clicked,
    originalimage_clicked,
    refreshimage_activeview,
    refreshimage_original,
    refreshimage_previousrender,
    dialoghost_loaded,
    dialoghost_closed,
    closing_mainwindow,
    norenderleft_open,
    errorwindow_open,
    converterFailed,
    rebuildingcategories,
    imagequality_locked
}
