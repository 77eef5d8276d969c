-- Run once after the objects are installed: the role the add-in's grants go to.
if database_principal_id('DYNGRP') is null
    create role [DYNGRP];
