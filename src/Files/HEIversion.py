# -*- coding: utf-8 -*-
# Version of the PTMApp add-in and its toolbox.
#
# The add-in reads line 11 of this file when a project opens and keeps the
# text after "version=" (from the ninth character on). Keep the version on
# line 11, with nothing before "version=".
#
# This file holds no code to run; it is read as text.


version=1.0
